/*
 * Builds the main window's controls and event wiring: a menu, seven tab pages, overlay panels,
 * timers and a status strip, with layout suspended until all are placed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    public partial class fmMain : clsInvisibleForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] { "1", "1" }, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("3");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("4");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("5");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            configSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            configCustomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            tabMain = new System.Windows.Forms.TabControl();
            tbpM_6 = new System.Windows.Forms.TabPage();
            btnDetcSet = new System.Windows.Forms.Button();
            grpDetc = new System.Windows.Forms.GroupBox();
            label60 = new System.Windows.Forms.Label();
            cmbDetcFileType = new System.Windows.Forms.ComboBox();
            lblDetcPxSize = new System.Windows.Forms.Label();
            label55 = new System.Windows.Forms.Label();
            cmbDetcName = new System.Windows.Forms.ComboBox();
            label56 = new System.Windows.Forms.Label();
            pnlDetcCustom = new System.Windows.Forms.Panel();
            label57 = new System.Windows.Forms.Label();
            ntbDetcHeight = new System.Windows.Forms.NumericUpDown();
            label58 = new System.Windows.Forms.Label();
            ntbDetcWidth = new System.Windows.Forms.NumericUpDown();
            label59 = new System.Windows.Forms.Label();
            cmbDetcModel = new System.Windows.Forms.ComboBox();
            tbpM_1 = new System.Windows.Forms.TabPage();
            grpMsk = new System.Windows.Forms.GroupBox();
            btnMskDraw = new System.Windows.Forms.Button();
            grpMskSetting = new System.Windows.Forms.GroupBox();
            label24 = new System.Windows.Forms.Label();
            lblMskDetcFileType = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label48 = new System.Windows.Forms.Label();
            lblMskDetcName = new System.Windows.Forms.Label();
            lblMskDetcModel = new System.Windows.Forms.Label();
            btnMskMaskClear = new System.Windows.Forms.Button();
            label47 = new System.Windows.Forms.Label();
            pnlMskMsk = new System.Windows.Forms.Panel();
            btnMskMaskBrowse = new System.Windows.Forms.Button();
            txtMskMaskFile = new System.Windows.Forms.TextBox();
            pnlMskImg = new System.Windows.Forms.Panel();
            btnMskImgBrowse = new System.Windows.Forms.Button();
            txtMskImgFile = new System.Windows.Forms.TextBox();
            label16 = new System.Windows.Forms.Label();
            grpMskValue = new System.Windows.Forms.GroupBox();
            btnMskPaint = new System.Windows.Forms.Button();
            pnlMskInc = new System.Windows.Forms.Panel();
            lblMskIncRight = new System.Windows.Forms.Label();
            lblMskIncLeft = new System.Windows.Forms.Label();
            ckbMskInclude0 = new System.Windows.Forms.CheckBox();
            ntbMskGreater = new System.Windows.Forms.NumericUpDown();
            ckbMskGreater = new System.Windows.Forms.CheckBox();
            pnlMskRange = new System.Windows.Forms.Panel();
            grpMskRange = new System.Windows.Forms.GroupBox();
            pnlMskRangeLt = new System.Windows.Forms.Panel();
            label22 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            ntbMskRightY = new System.Windows.Forms.NumericUpDown();
            label12 = new System.Windows.Forms.Label();
            ntbMskRightX = new System.Windows.Forms.NumericUpDown();
            label13 = new System.Windows.Forms.Label();
            pnlMskRangeSt = new System.Windows.Forms.Panel();
            label21 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            ntbMskLeftY = new System.Windows.Forms.NumericUpDown();
            label11 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            ntbMskLeftX = new System.Windows.Forms.NumericUpDown();
            pbxMsk = new System.Windows.Forms.PictureBox();
            btnMskAddRange = new System.Windows.Forms.Button();
            lstvMskRange = new System.Windows.Forms.ListView();
            ckbMskRange = new System.Windows.Forms.CheckBox();
            ckbMskLess0 = new System.Windows.Forms.CheckBox();
            btnMskSet = new System.Windows.Forms.Button();
            btnMskSave = new System.Windows.Forms.Button();
            tbpM_2 = new System.Windows.Forms.TabPage();
            pnlOuterExe = new System.Windows.Forms.Panel();
            label49 = new System.Windows.Forms.Label();
            lblOuterExe = new System.Windows.Forms.Label();
            grpCalFile = new System.Windows.Forms.GroupBox();
            txtCalLoadFile = new System.Windows.Forms.TextBox();
            btnCalLoad = new System.Windows.Forms.Button();
            pnlRefine = new System.Windows.Forms.Panel();
            ckbPltDisplay = new System.Windows.Forms.CheckBox();
            label37 = new System.Windows.Forms.Label();
            ntbSector = new System.Windows.Forms.NumericUpDown();
            btnRefine = new System.Windows.Forms.Button();
            btnCalSave = new System.Windows.Forms.Button();
            btnRegist = new System.Windows.Forms.Button();
            grpCalDetector = new System.Windows.Forms.GroupBox();
            lblCalDetcFileType = new System.Windows.Forms.Label();
            lblCalDetcName = new System.Windows.Forms.Label();
            lblCalDetcModel = new System.Windows.Forms.Label();
            label38 = new System.Windows.Forms.Label();
            label40 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            grpCalSetting = new System.Windows.Forms.GroupBox();
            btnCalMaskClear = new System.Windows.Forms.Button();
            btnRefRedraw = new System.Windows.Forms.Button();
            ckbRefDisplay = new System.Windows.Forms.CheckBox();
            label51 = new System.Windows.Forms.Label();
            btnCalDraw = new System.Windows.Forms.Button();
            pnlCalImg = new System.Windows.Forms.Panel();
            btnCalImgBrowse = new System.Windows.Forms.Button();
            txtCalImgFile = new System.Windows.Forms.TextBox();
            pnlCalMask = new System.Windows.Forms.Panel();
            btnCalMaskBrowse = new System.Windows.Forms.Button();
            txtCalMaskFile = new System.Windows.Forms.TextBox();
            grpCalWLSD = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            ckbRefWL = new System.Windows.Forms.CheckBox();
            pnlInput01 = new System.Windows.Forms.Panel();
            ntbDistance = new System.Windows.Forms.NumericUpDown();
            ntbWaveLength = new System.Windows.Forms.NumericUpDown();
            rdbDistance = new System.Windows.Forms.RadioButton();
            rdbWavelength = new System.Windows.Forms.RadioButton();
            grpRefTilts = new System.Windows.Forms.GroupBox();
            label27 = new System.Windows.Forms.Label();
            ckbRefTitls = new System.Windows.Forms.CheckBox();
            label41 = new System.Windows.Forms.Label();
            label42 = new System.Windows.Forms.Label();
            ntbVertical = new System.Windows.Forms.NumericUpDown();
            ntbHorizontal = new System.Windows.Forms.NumericUpDown();
            grpCalBC = new System.Windows.Forms.GroupBox();
            pnlCalRefBC = new System.Windows.Forms.Panel();
            label26 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            label34 = new System.Windows.Forms.Label();
            ntbCenterY = new System.Windows.Forms.NumericUpDown();
            ntbCenterX = new System.Windows.Forms.NumericUpDown();
            ckbRefBC = new System.Windows.Forms.CheckBox();
            grpCalCalibrant = new System.Windows.Forms.GroupBox();
            btnCalibLoad = new System.Windows.Forms.Button();
            vsbChb = new System.Windows.Forms.VScrollBar();
            pnlCalAdd = new System.Windows.Forms.Panel();
            ntbD_AddN = new System.Windows.Forms.NumericUpDown();
            label23 = new System.Windows.Forms.Label();
            ntbD_AddW = new System.Windows.Forms.NumericUpDown();
            label31 = new System.Windows.Forms.Label();
            ntbD_Add = new System.Windows.Forms.NumericUpDown();
            ckbAdd = new System.Windows.Forms.CheckBox();
            pnlD = new System.Windows.Forms.Panel();
            cmbCalibrant = new System.Windows.Forms.ComboBox();
            label32 = new System.Windows.Forms.Label();
            tbpM_3 = new System.Windows.Forms.TabPage();
            grpI_pUnit = new System.Windows.Forms.GroupBox();
            grpPrcRange = new System.Windows.Forms.GroupBox();
            btnRangeListDel = new System.Windows.Forms.Button();
            lstvI_RangeList = new System.Windows.Forms.ListView();
            btnRangeListClear = new System.Windows.Forms.Button();
            lblI_FileNum = new System.Windows.Forms.Label();
            lstI_RangeItem = new System.Windows.Forms.ListBox();
            btnAddRange = new System.Windows.Forms.Button();
            grpPrcAll = new System.Windows.Forms.GroupBox();
            label25 = new System.Windows.Forms.Label();
            pnlAveProcAll = new System.Windows.Forms.Panel();
            label20 = new System.Windows.Forms.Label();
            txtAveProcAll = new System.Windows.Forms.TextBox();
            ckbPrcUnit_2 = new System.Windows.Forms.CheckBox();
            ckbPrcUnit_1 = new System.Windows.Forms.CheckBox();
            btnAveAuto = new System.Windows.Forms.Button();
            grpAveCal = new System.Windows.Forms.GroupBox();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            lblAveDetcName = new System.Windows.Forms.Label();
            lblS_Center = new System.Windows.Forms.Label();
            lblS_Tilts = new System.Windows.Forms.Label();
            lblAveDetcModel = new System.Windows.Forms.Label();
            lblS_Distance = new System.Windows.Forms.Label();
            lblS_WaveLength = new System.Windows.Forms.Label();
            grpAveOutput = new System.Windows.Forms.GroupBox();
            label17 = new System.Windows.Forms.Label();
            ckbStandard = new System.Windows.Forms.CheckBox();
            pnlAveOutput = new System.Windows.Forms.Panel();
            btnAveOutBrowse = new System.Windows.Forms.Button();
            txtAveOutputPath = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            cmbAveOutCol = new System.Windows.Forms.ComboBox();
            grpAveStandard = new System.Windows.Forms.GroupBox();
            rdbStdFile = new System.Windows.Forms.RadioButton();
            rdbStdEnter = new System.Windows.Forms.RadioButton();
            grpStdFile = new System.Windows.Forms.GroupBox();
            label36 = new System.Windows.Forms.Label();
            cmbFacility = new System.Windows.Forms.ComboBox();
            pnlAveStdFactor = new System.Windows.Forms.Panel();
            ntbAveAbsAverage = new System.Windows.Forms.NumericUpDown();
            label66 = new System.Windows.Forms.Label();
            cmbStdCol = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            label30 = new System.Windows.Forms.Label();
            ntbStandard = new System.Windows.Forms.NumericUpDown();
            label15 = new System.Windows.Forms.Label();
            pnlAveStdPath = new System.Windows.Forms.Panel();
            btnAveStdBrowse = new System.Windows.Forms.Button();
            txtAveStdFile = new System.Windows.Forms.TextBox();
            pnlStdEnter = new System.Windows.Forms.Panel();
            label18 = new System.Windows.Forms.Label();
            ntbStdEnter = new System.Windows.Forms.NumericUpDown();
            grpAveInput = new System.Windows.Forms.GroupBox();
            grpI_DataPath = new System.Windows.Forms.GroupBox();
            pnlAveMaskFile = new System.Windows.Forms.Panel();
            btnAveMaskBrowse = new System.Windows.Forms.Button();
            txtAveMaskFile = new System.Windows.Forms.TextBox();
            ckbAveMask = new System.Windows.Forms.CheckBox();
            pnlAveInput = new System.Windows.Forms.Panel();
            btnAveInBrowse = new System.Windows.Forms.Button();
            txtAveInputPath = new System.Windows.Forms.TextBox();
            btnAveRun = new System.Windows.Forms.Button();
            tbpM_4 = new System.Windows.Forms.TabPage();
            grpSubSub = new System.Windows.Forms.GroupBox();
            label54 = new System.Windows.Forms.Label();
            pnlSubSubOutput = new System.Windows.Forms.Panel();
            btnSubSubOutputBrowse = new System.Windows.Forms.Button();
            txtSubSubOutput = new System.Windows.Forms.TextBox();
            ckbSubPsv = new System.Windows.Forms.CheckBox();
            grpSubPsv = new System.Windows.Forms.GroupBox();
            btnSubCellFileClear = new System.Windows.Forms.Button();
            btnSubCellFileBrowse = new System.Windows.Forms.Button();
            dgSubCellFile = new System.Windows.Forms.DataGridView();
            clCellId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clCellFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clCellConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clCellMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            label43 = new System.Windows.Forms.Label();
            ntbSubPsv = new System.Windows.Forms.NumericUpDown();
            label50 = new System.Windows.Forms.Label();
            grpSubBkArea = new System.Windows.Forms.GroupBox();
            btnSubBkFileClear = new System.Windows.Forms.Button();
            btnSubBkFileBrowse = new System.Windows.Forms.Button();
            dgSubBkFile = new System.Windows.Forms.DataGridView();
            clBkId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clBkFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clBkConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clBkMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            grpSubSmplArea = new System.Windows.Forms.GroupBox();
            btnSubSmplBrowse = new System.Windows.Forms.Button();
            btnSubSmplAdd = new System.Windows.Forms.Button();
            dgSmplFile = new System.Windows.Forms.DataGridView();
            clId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            clMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            btnSubSmplClear = new System.Windows.Forms.Button();
            btnSubSmplDel = new System.Windows.Forms.Button();
            btnSubSubtract = new System.Windows.Forms.Button();
            grpSubAve = new System.Windows.Forms.GroupBox();
            label52 = new System.Windows.Forms.Label();
            pnlSubAveInput = new System.Windows.Forms.Panel();
            btnSubAveInputBrowse = new System.Windows.Forms.Button();
            txtSubAveInput = new System.Windows.Forms.TextBox();
            pnlSubAveOutput = new System.Windows.Forms.Panel();
            btnSubAveOutputBrowse = new System.Windows.Forms.Button();
            txtSubAveOutput = new System.Windows.Forms.TextBox();
            label53 = new System.Windows.Forms.Label();
            btnSubAverage = new System.Windows.Forms.Button();
            grpSubAveArea = new System.Windows.Forms.GroupBox();
            btnSubAveDel = new System.Windows.Forms.Button();
            lstSubAveItem = new System.Windows.Forms.ListBox();
            lblSubAveFileNum = new System.Windows.Forms.Label();
            btnSubAveAdd = new System.Windows.Forms.Button();
            btnSubAveClear = new System.Windows.Forms.Button();
            lstvSubAveList = new System.Windows.Forms.ListView();
            tbpM_5 = new System.Windows.Forms.TabPage();
            grpAnalysis = new System.Windows.Forms.GroupBox();
            lblAnaNotice = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            btnAnaListBrowse = new System.Windows.Forms.Button();
            lblAnaListNum = new System.Windows.Forms.Label();
            btnAnaLnDelete = new System.Windows.Forms.Button();
            btnAnaListClear = new System.Windows.Forms.Button();
            lstAnaList = new System.Windows.Forms.ListBox();
            btnAnaKratky = new System.Windows.Forms.Button();
            btnAnaGuinier = new System.Windows.Forms.Button();
            btnAnaLnY = new System.Windows.Forms.Button();
            tbpM_7 = new System.Windows.Forms.TabPage();
            grpAbsCalibration = new System.Windows.Forms.GroupBox();
            label29 = new System.Windows.Forms.Label();
            lblAbsOutputFile = new System.Windows.Forms.Label();
            lblAbsOutputHeader = new System.Windows.Forms.Label();
            label64 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            pnlAbsCalWater = new System.Windows.Forms.Panel();
            btnAbsCalWaterBrowse = new System.Windows.Forms.Button();
            txtAbsCalWater = new System.Windows.Forms.TextBox();
            pnlAbsCalCell = new System.Windows.Forms.Panel();
            btnAbsCalCellBrowse = new System.Windows.Forms.Button();
            txtAbsCalCell = new System.Windows.Forms.TextBox();
            btnAbsCalRun = new System.Windows.Forms.Button();
            grpAbsBase = new System.Windows.Forms.GroupBox();
            btnAbsAveDelete = new System.Windows.Forms.Button();
            btnAbsAveClear = new System.Windows.Forms.Button();
            btnAbsAveRun = new System.Windows.Forms.Button();
            dgAbsAverage = new System.Windows.Forms.DataGridView();
            dgAbsColSetBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            dgAbsColId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgAbsColCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgAbsFileNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgAbsColAveValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lblAbsFileNum = new System.Windows.Forms.Label();
            btnAbsAveSet = new System.Windows.Forms.Button();
            label65 = new System.Windows.Forms.Label();
            txtAbsAverage = new System.Windows.Forms.TextBox();
            lblAbsDetcName = new System.Windows.Forms.Label();
            label63 = new System.Windows.Forms.Label();
            lstAbsImgFile = new System.Windows.Forms.ListBox();
            cmbAbsTarget = new System.Windows.Forms.ComboBox();
            pnlAbsCntFile = new System.Windows.Forms.Panel();
            btnAbsCntBrowse = new System.Windows.Forms.Button();
            txtAbsCntFile = new System.Windows.Forms.TextBox();
            pnlAbsImgPath = new System.Windows.Forms.Panel();
            btnAbsImgBrowse = new System.Windows.Forms.Button();
            txtAbsImgPath = new System.Windows.Forms.TextBox();
            label62 = new System.Windows.Forms.Label();
            label61 = new System.Windows.Forms.Label();
            label46 = new System.Windows.Forms.Label();
            label45 = new System.Windows.Forms.Label();
            lblAbsFacId = new System.Windows.Forms.Label();
            lblAbsFacHeader = new System.Windows.Forms.Label();
            pnlDebug = new System.Windows.Forms.Panel();
            btnDebClear = new System.Windows.Forms.Button();
            txtDebug = new System.Windows.Forms.TextBox();
            btnDebClose = new System.Windows.Forms.Button();
            tmMemory = new System.Windows.Forms.Timer(components);
            pnlInformation = new System.Windows.Forms.Panel();
            btnInfoClose = new System.Windows.Forms.Button();
            txtInformation = new System.Windows.Forms.TextBox();
            pnlAuto = new System.Windows.Forms.Panel();
            lblAutoStatus = new System.Windows.Forms.Label();
            tmAutoShow = new System.Windows.Forms.Timer(components);
            tmAuto = new System.Windows.Forms.Timer(components);
            ttpBtn = new System.Windows.Forms.ToolTip(components);
            sttStatus = new System.Windows.Forms.StatusStrip();
            tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            tsProgress = new System.Windows.Forms.ToolStripProgressBar();
            tsMem = new System.Windows.Forms.ToolStripStatusLabel();
            uclAna = new uclAnaLst();
            uclPict = new uclPictBox();
            uclPlt = new uclPlot();
            tmLinkageInterval = new System.Windows.Forms.Timer(components);
            tmLinkageTimeout = new System.Windows.Forms.Timer(components);
            pbxBack = new System.Windows.Forms.PictureBox();
            uclAbs = new uclAbsPlt();
            menuStrip1.SuspendLayout();
            tabMain.SuspendLayout();
            tbpM_6.SuspendLayout();
            grpDetc.SuspendLayout();
            pnlDetcCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbDetcHeight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbDetcWidth).BeginInit();
            tbpM_1.SuspendLayout();
            grpMsk.SuspendLayout();
            grpMskSetting.SuspendLayout();
            pnlMskMsk.SuspendLayout();
            pnlMskImg.SuspendLayout();
            grpMskValue.SuspendLayout();
            pnlMskInc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskGreater).BeginInit();
            pnlMskRange.SuspendLayout();
            grpMskRange.SuspendLayout();
            pnlMskRangeLt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskRightY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbMskRightX).BeginInit();
            pnlMskRangeSt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskLeftY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbMskLeftX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbxMsk).BeginInit();
            tbpM_2.SuspendLayout();
            pnlOuterExe.SuspendLayout();
            grpCalFile.SuspendLayout();
            pnlRefine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbSector).BeginInit();
            grpCalDetector.SuspendLayout();
            grpCalSetting.SuspendLayout();
            pnlCalImg.SuspendLayout();
            pnlCalMask.SuspendLayout();
            grpCalWLSD.SuspendLayout();
            pnlInput01.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbDistance).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbWaveLength).BeginInit();
            grpRefTilts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbVertical).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbHorizontal).BeginInit();
            grpCalBC.SuspendLayout();
            pnlCalRefBC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbCenterY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbCenterX).BeginInit();
            grpCalCalibrant.SuspendLayout();
            pnlCalAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbD_AddN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbD_AddW).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbD_Add).BeginInit();
            tbpM_3.SuspendLayout();
            grpI_pUnit.SuspendLayout();
            grpPrcRange.SuspendLayout();
            grpPrcAll.SuspendLayout();
            pnlAveProcAll.SuspendLayout();
            grpAveCal.SuspendLayout();
            grpAveOutput.SuspendLayout();
            pnlAveOutput.SuspendLayout();
            grpAveStandard.SuspendLayout();
            grpStdFile.SuspendLayout();
            pnlAveStdFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbAveAbsAverage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbStandard).BeginInit();
            pnlAveStdPath.SuspendLayout();
            pnlStdEnter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ntbStdEnter).BeginInit();
            grpAveInput.SuspendLayout();
            grpI_DataPath.SuspendLayout();
            pnlAveMaskFile.SuspendLayout();
            pnlAveInput.SuspendLayout();
            tbpM_4.SuspendLayout();
            grpSubSub.SuspendLayout();
            pnlSubSubOutput.SuspendLayout();
            grpSubPsv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgSubCellFile).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ntbSubPsv).BeginInit();
            grpSubBkArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgSubBkFile).BeginInit();
            grpSubSmplArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgSmplFile).BeginInit();
            grpSubAve.SuspendLayout();
            pnlSubAveInput.SuspendLayout();
            pnlSubAveOutput.SuspendLayout();
            grpSubAveArea.SuspendLayout();
            tbpM_5.SuspendLayout();
            grpAnalysis.SuspendLayout();
            tbpM_7.SuspendLayout();
            grpAbsCalibration.SuspendLayout();
            pnlAbsCalWater.SuspendLayout();
            pnlAbsCalCell.SuspendLayout();
            grpAbsBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgAbsAverage).BeginInit();
            pnlAbsCntFile.SuspendLayout();
            pnlAbsImgPath.SuspendLayout();
            pnlDebug.SuspendLayout();
            pnlInformation.SuspendLayout();
            pnlAuto.SuspendLayout();
            sttStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbxBack).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileToolStripMenuItem, optionToolStripMenuItem, aboutToolStripMenuItem1 });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(1484, 26);
            menuStrip1.TabIndex = 12;
            menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { closeToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(40, 22);
            fileToolStripMenuItem.Text = "File";
            // 
            // closeToolStripMenuItem
            // 
            closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            closeToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            closeToolStripMenuItem.Text = "Close";
            closeToolStripMenuItem.Click += new System.EventHandler(closeToolStripMenuItem_Click);
            // 
            // optionToolStripMenuItem
            // 
            optionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { configSettingToolStripMenuItem, configCustomToolStripMenuItem });
            optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            optionToolStripMenuItem.Size = new System.Drawing.Size(58, 22);
            optionToolStripMenuItem.Text = "Option";
            optionToolStripMenuItem.Click += new System.EventHandler(optionToolStripMenuItem_Click);
            // 
            // configSettingToolStripMenuItem
            // 
            configSettingToolStripMenuItem.Name = "configSettingToolStripMenuItem";
            configSettingToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            configSettingToolStripMenuItem.Text = "ConfigSetting";
            configSettingToolStripMenuItem.Click += new System.EventHandler(configSettingToolStripMenuItem_Click);
            // 
            // configCustomToolStripMenuItem
            // 
            configCustomToolStripMenuItem.Name = "configCustomToolStripMenuItem";
            configCustomToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            configCustomToolStripMenuItem.Text = "ConfigCustom";
            configCustomToolStripMenuItem.Click += new System.EventHandler(configCustomToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem1
            // 
            aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            aboutToolStripMenuItem1.Size = new System.Drawing.Size(54, 22);
            aboutToolStripMenuItem1.Text = "About";
            aboutToolStripMenuItem1.Click += new System.EventHandler(aboutToolStripMenuItem_Click);
            // 
            // tabMain
            // 
            tabMain.Controls.Add(tbpM_6);
            tabMain.Controls.Add(tbpM_1);
            tabMain.Controls.Add(tbpM_2);
            tabMain.Controls.Add(tbpM_3);
            tabMain.Controls.Add(tbpM_4);
            tabMain.Controls.Add(tbpM_5);
            tabMain.Controls.Add(tbpM_7);
            tabMain.Location = new System.Drawing.Point(0, 28);
            tabMain.Name = "tabMain";
            tabMain.SelectedIndex = 0;
            tabMain.Size = new System.Drawing.Size(1142, UCL_LEFT);
            tabMain.TabIndex = 24;
            tabMain.SelectedIndexChanged += new System.EventHandler(tabMain_SelectedIndexChanged);
            tabMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(tabMain_Selecting);
            // 
            // tbpM_6
            // 
            tbpM_6.Controls.Add(btnDetcSet);
            tbpM_6.Controls.Add(grpDetc);
            tbpM_6.Location = new System.Drawing.Point(4, 22);
            tbpM_6.Name = "tbpM_6";
            tbpM_6.Size = new System.Drawing.Size(1134, 605);
            tbpM_6.TabIndex = 5;
            tbpM_6.Text = "Detector";
            tbpM_6.UseVisualStyleBackColor = true;
            // 
            // btnDetcSet
            // 
            btnDetcSet.Location = new System.Drawing.Point(480, 577);
            btnDetcSet.Name = "btnDetcSet";
            btnDetcSet.Size = new System.Drawing.Size(75, 23);
            btnDetcSet.TabIndex = 6;
            btnDetcSet.Text = "Set";
            btnDetcSet.UseVisualStyleBackColor = true;
            btnDetcSet.Click += new System.EventHandler(btnDetcSet_Click);
            // 
            // grpDetc
            // 
            grpDetc.Controls.Add(label60);
            grpDetc.Controls.Add(cmbDetcFileType);
            grpDetc.Controls.Add(lblDetcPxSize);
            grpDetc.Controls.Add(label55);
            grpDetc.Controls.Add(cmbDetcName);
            grpDetc.Controls.Add(label56);
            grpDetc.Controls.Add(pnlDetcCustom);
            grpDetc.Controls.Add(cmbDetcModel);
            grpDetc.Location = new System.Drawing.Point(7, 7);
            grpDetc.Name = "grpDetc";
            grpDetc.Size = new System.Drawing.Size(548, 90);
            grpDetc.TabIndex = 5;
            grpDetc.TabStop = false;
            grpDetc.Text = "Detector";
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Location = new System.Drawing.Point(332, 22);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(52, 12);
            label60.TabIndex = 16;
            label60.Text = "File type:";
            // 
            // cmbDetcFileType
            // 
            cmbDetcFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbDetcFileType.FormattingEnabled = true;
            cmbDetcFileType.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            cmbDetcFileType.Location = new System.Drawing.Point(388, 19);
            cmbDetcFileType.Name = "cmbDetcFileType";
            cmbDetcFileType.Size = new System.Drawing.Size(75, 20);
            cmbDetcFileType.TabIndex = 15;
            cmbDetcFileType.SelectedIndexChanged += new System.EventHandler(cmbDetcFileType_SelectedIndexChanged);
            // 
            // lblDetcPxSize
            // 
            lblDetcPxSize.AutoSize = true;
            lblDetcPxSize.Enabled = false;
            lblDetcPxSize.Location = new System.Drawing.Point(177, 22);
            lblDetcPxSize.Name = "lblDetcPxSize";
            lblDetcPxSize.Size = new System.Drawing.Size(140, 12);
            lblDetcPxSize.TabIndex = 14;
            lblDetcPxSize.Text = "(9.9999x9.9999[mm]/Pixel)";
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.Location = new System.Drawing.Point(7, 22);
            label55.Name = "label55";
            label55.Size = new System.Drawing.Size(36, 12);
            label55.TabIndex = 13;
            label55.Text = "Name:";
            // 
            // cmbDetcName
            // 
            cmbDetcName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbDetcName.FormattingEnabled = true;
            cmbDetcName.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            cmbDetcName.Location = new System.Drawing.Point(48, 19);
            cmbDetcName.Name = "cmbDetcName";
            cmbDetcName.Size = new System.Drawing.Size(125, 20);
            cmbDetcName.TabIndex = 1;
            cmbDetcName.SelectedIndexChanged += new System.EventHandler(cmbDetcName_SelectedIndexChanged);
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Location = new System.Drawing.Point(7, 51);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(37, 12);
            label56.TabIndex = 6;
            label56.Text = "Model:";
            // 
            // pnlDetcCustom
            // 
            pnlDetcCustom.Controls.Add(label57);
            pnlDetcCustom.Controls.Add(ntbDetcHeight);
            pnlDetcCustom.Controls.Add(label58);
            pnlDetcCustom.Controls.Add(ntbDetcWidth);
            pnlDetcCustom.Controls.Add(label59);
            pnlDetcCustom.Enabled = false;
            pnlDetcCustom.Location = new System.Drawing.Point(205, 45);
            pnlDetcCustom.Name = "pnlDetcCustom";
            pnlDetcCustom.Size = new System.Drawing.Size(271, 28);
            pnlDetcCustom.TabIndex = 4;
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Location = new System.Drawing.Point(219, 5);
            label57.Name = "label57";
            label57.Size = new System.Drawing.Size(25, 12);
            label57.TabIndex = 13;
            label57.Text = "[px]";
            // 
            // ntbDetcHeight
            // 
            ntbDetcHeight.Location = new System.Drawing.Point(149, 2);
            ntbDetcHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            ntbDetcHeight.Name = "ntbDetcHeight";
            ntbDetcHeight.Size = new System.Drawing.Size(55, 19);
            ntbDetcHeight.TabIndex = 2;
            ntbDetcHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbDetcHeight.Enter += new System.EventHandler(control_Enter);
            ntbDetcHeight.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Location = new System.Drawing.Point(110, 5);
            label58.Name = "label58";
            label58.Size = new System.Drawing.Size(38, 12);
            label58.TabIndex = 2;
            label58.Text = "Height";
            // 
            // ntbDetcWidth
            // 
            ntbDetcWidth.Location = new System.Drawing.Point(39, 3);
            ntbDetcWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            ntbDetcWidth.Name = "ntbDetcWidth";
            ntbDetcWidth.Size = new System.Drawing.Size(55, 19);
            ntbDetcWidth.TabIndex = 1;
            ntbDetcWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbDetcWidth.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbDetcWidth.Enter += new System.EventHandler(control_Enter);
            ntbDetcWidth.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Location = new System.Drawing.Point(5, 5);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(33, 12);
            label59.TabIndex = 0;
            label59.Text = "Width";
            // 
            // cmbDetcModel
            // 
            cmbDetcModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbDetcModel.FormattingEnabled = true;
            cmbDetcModel.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            cmbDetcModel.Location = new System.Drawing.Point(48, 47);
            cmbDetcModel.Name = "cmbDetcModel";
            cmbDetcModel.Size = new System.Drawing.Size(151, 20);
            cmbDetcModel.TabIndex = 3;
            cmbDetcModel.SelectedIndexChanged += new System.EventHandler(cmbDetcModel_SelectedIndexChanged);
            // 
            // tbpM_1
            // 
            tbpM_1.Controls.Add(grpMsk);
            tbpM_1.Controls.Add(btnMskSave);
            tbpM_1.Location = new System.Drawing.Point(4, 22);
            tbpM_1.Name = "tbpM_1";
            tbpM_1.Padding = new System.Windows.Forms.Padding(3);
            tbpM_1.Size = new System.Drawing.Size(1134, 605);
            tbpM_1.TabIndex = 0;
            tbpM_1.Text = "Mask";
            tbpM_1.UseVisualStyleBackColor = true;
            // 
            // grpMsk
            // 
            grpMsk.Controls.Add(btnMskDraw);
            grpMsk.Controls.Add(grpMskSetting);
            grpMsk.Controls.Add(btnMskMaskClear);
            grpMsk.Controls.Add(label47);
            grpMsk.Controls.Add(pnlMskMsk);
            grpMsk.Controls.Add(pnlMskImg);
            grpMsk.Controls.Add(label16);
            grpMsk.Controls.Add(grpMskValue);
            grpMsk.Location = new System.Drawing.Point(7, 7);
            grpMsk.Name = "grpMsk";
            grpMsk.Size = new System.Drawing.Size(548, 564);
            grpMsk.TabIndex = 2;
            grpMsk.TabStop = false;
            // 
            // btnMskDraw
            // 
            btnMskDraw.Location = new System.Drawing.Point(460, 15);
            btnMskDraw.Name = "btnMskDraw";
            btnMskDraw.Size = new System.Drawing.Size(75, 23);
            btnMskDraw.TabIndex = 1;
            btnMskDraw.Text = "Draw";
            btnMskDraw.UseVisualStyleBackColor = true;
            btnMskDraw.Click += new System.EventHandler(btnMskDraw_Click);
            // 
            // grpMskSetting
            // 
            grpMskSetting.Controls.Add(label24);
            grpMskSetting.Controls.Add(lblMskDetcFileType);
            grpMskSetting.Controls.Add(label35);
            grpMskSetting.Controls.Add(label48);
            grpMskSetting.Controls.Add(lblMskDetcName);
            grpMskSetting.Controls.Add(lblMskDetcModel);
            grpMskSetting.Location = new System.Drawing.Point(6, 39);
            grpMskSetting.Name = "grpMskSetting";
            grpMskSetting.Size = new System.Drawing.Size(529, 59);
            grpMskSetting.TabIndex = 51;
            grpMskSetting.TabStop = false;
            grpMskSetting.Text = "Detector";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.ForeColor = System.Drawing.SystemColors.ControlText;
            label24.Location = new System.Drawing.Point(303, 17);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(52, 12);
            label24.TabIndex = 39;
            label24.Text = "File type:";
            // 
            // lblMskDetcFileType
            // 
            lblMskDetcFileType.AutoSize = true;
            lblMskDetcFileType.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblMskDetcFileType.ForeColor = System.Drawing.Color.MediumBlue;
            lblMskDetcFileType.Location = new System.Drawing.Point(359, 17);
            lblMskDetcFileType.Name = "lblMskDetcFileType";
            lblMskDetcFileType.Size = new System.Drawing.Size(61, 13);
            lblMskDetcFileType.TabIndex = 38;
            lblMskDetcFileType.Text = "File Type:";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.ForeColor = System.Drawing.SystemColors.ControlText;
            label35.Location = new System.Drawing.Point(11, 37);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(37, 12);
            label35.TabIndex = 37;
            label35.Text = "Model:";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.ForeColor = System.Drawing.SystemColors.ControlText;
            label48.Location = new System.Drawing.Point(11, 17);
            label48.Name = "label48";
            label48.Size = new System.Drawing.Size(36, 12);
            label48.TabIndex = 36;
            label48.Text = "Name:";
            // 
            // lblMskDetcName
            // 
            lblMskDetcName.AutoSize = true;
            lblMskDetcName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblMskDetcName.ForeColor = System.Drawing.Color.MediumBlue;
            lblMskDetcName.Location = new System.Drawing.Point(54, 17);
            lblMskDetcName.Name = "lblMskDetcName";
            lblMskDetcName.Size = new System.Drawing.Size(61, 13);
            lblMskDetcName.TabIndex = 35;
            lblMskDetcName.Text = "File Type:";
            // 
            // lblMskDetcModel
            // 
            lblMskDetcModel.AutoSize = true;
            lblMskDetcModel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblMskDetcModel.ForeColor = System.Drawing.Color.MediumBlue;
            lblMskDetcModel.Location = new System.Drawing.Point(54, 37);
            lblMskDetcModel.Name = "lblMskDetcModel";
            lblMskDetcModel.Size = new System.Drawing.Size(92, 13);
            lblMskDetcModel.TabIndex = 34;
            lblMskDetcModel.Text = "Detector Type:";
            // 
            // btnMskMaskClear
            // 
            btnMskMaskClear.Location = new System.Drawing.Point(478, 190);
            btnMskMaskClear.Name = "btnMskMaskClear";
            btnMskMaskClear.Size = new System.Drawing.Size(55, 23);
            btnMskMaskClear.TabIndex = 50;
            btnMskMaskClear.Text = "Clear";
            btnMskMaskClear.UseVisualStyleBackColor = true;
            btnMskMaskClear.Click += new System.EventHandler(btnMaskClear_Click);
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Location = new System.Drawing.Point(9, 151);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(54, 12);
            label47.TabIndex = 49;
            label47.Text = "Mask file:";
            // 
            // pnlMskMsk
            // 
            pnlMskMsk.Controls.Add(btnMskMaskBrowse);
            pnlMskMsk.Controls.Add(txtMskMaskFile);
            pnlMskMsk.Location = new System.Drawing.Point(11, 165);
            pnlMskMsk.Name = "pnlMskMsk";
            pnlMskMsk.Size = new System.Drawing.Size(525, 25);
            pnlMskMsk.TabIndex = 3;
            // 
            // btnMskMaskBrowse
            // 
            btnMskMaskBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnMskMaskBrowse.Image")));
            btnMskMaskBrowse.Location = new System.Drawing.Point(487, 1);
            btnMskMaskBrowse.Name = "btnMskMaskBrowse";
            btnMskMaskBrowse.Size = new System.Drawing.Size(35, 23);
            btnMskMaskBrowse.TabIndex = 2;
            btnMskMaskBrowse.UseVisualStyleBackColor = true;
            btnMskMaskBrowse.Click += new System.EventHandler(btnMaskBrowse_Click);
            // 
            // txtMskMaskFile
            // 
            txtMskMaskFile.BackColor = System.Drawing.SystemColors.Window;
            txtMskMaskFile.Location = new System.Drawing.Point(3, 3);
            txtMskMaskFile.Name = "txtMskMaskFile";
            txtMskMaskFile.Size = new System.Drawing.Size(480, 19);
            txtMskMaskFile.TabIndex = 1;
            txtMskMaskFile.TabStop = false;
            txtMskMaskFile.Enter += new System.EventHandler(control_Enter);
            txtMskMaskFile.Leave += new System.EventHandler(control_Leave);
            // 
            // pnlMskImg
            // 
            pnlMskImg.Controls.Add(btnMskImgBrowse);
            pnlMskImg.Controls.Add(txtMskImgFile);
            pnlMskImg.Location = new System.Drawing.Point(11, 121);
            pnlMskImg.Name = "pnlMskImg";
            pnlMskImg.Size = new System.Drawing.Size(525, 25);
            pnlMskImg.TabIndex = 2;
            // 
            // btnMskImgBrowse
            // 
            btnMskImgBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnMskImgBrowse.Image")));
            btnMskImgBrowse.Location = new System.Drawing.Point(487, 1);
            btnMskImgBrowse.Name = "btnMskImgBrowse";
            btnMskImgBrowse.Size = new System.Drawing.Size(35, 23);
            btnMskImgBrowse.TabIndex = 2;
            btnMskImgBrowse.UseVisualStyleBackColor = true;
            btnMskImgBrowse.Click += new System.EventHandler(btnImgBrowse_Click);
            // 
            // txtMskImgFile
            // 
            txtMskImgFile.BackColor = System.Drawing.SystemColors.Window;
            txtMskImgFile.Location = new System.Drawing.Point(3, 3);
            txtMskImgFile.Name = "txtMskImgFile";
            txtMskImgFile.Size = new System.Drawing.Size(480, 19);
            txtMskImgFile.TabIndex = 1;
            txtMskImgFile.TabStop = false;
            txtMskImgFile.Enter += new System.EventHandler(control_Enter);
            txtMskImgFile.Leave += new System.EventHandler(control_Leave);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(9, 109);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(57, 12);
            label16.TabIndex = 47;
            label16.Text = "Image file:";
            // 
            // grpMskValue
            // 
            grpMskValue.Controls.Add(btnMskPaint);
            grpMskValue.Controls.Add(pnlMskInc);
            grpMskValue.Controls.Add(ntbMskGreater);
            grpMskValue.Controls.Add(ckbMskGreater);
            grpMskValue.Controls.Add(pnlMskRange);
            grpMskValue.Controls.Add(ckbMskRange);
            grpMskValue.Controls.Add(ckbMskLess0);
            grpMskValue.Controls.Add(btnMskSet);
            grpMskValue.Location = new System.Drawing.Point(6, 215);
            grpMskValue.Name = "grpMskValue";
            grpMskValue.Size = new System.Drawing.Size(529, 288);
            grpMskValue.TabIndex = 4;
            grpMskValue.TabStop = false;
            grpMskValue.Text = "Mask making";
            // 
            // btnMskPaint
            // 
            btnMskPaint.Location = new System.Drawing.Point(5, 250);
            btnMskPaint.Name = "btnMskPaint";
            btnMskPaint.Size = new System.Drawing.Size(75, 23);
            btnMskPaint.TabIndex = 12;
            btnMskPaint.Text = "Drawing";
            btnMskPaint.UseVisualStyleBackColor = true;
            btnMskPaint.Click += new System.EventHandler(btnMskPaint_Click);
            // 
            // pnlMskInc
            // 
            pnlMskInc.Controls.Add(lblMskIncRight);
            pnlMskInc.Controls.Add(lblMskIncLeft);
            pnlMskInc.Controls.Add(ckbMskInclude0);
            pnlMskInc.Location = new System.Drawing.Point(104, 14);
            pnlMskInc.Name = "pnlMskInc";
            pnlMskInc.Size = new System.Drawing.Size(100, 23);
            pnlMskInc.TabIndex = 10;
            // 
            // lblMskIncRight
            // 
            lblMskIncRight.AutoSize = true;
            lblMskIncRight.Location = new System.Drawing.Point(87, 5);
            lblMskIncRight.Name = "lblMskIncRight";
            lblMskIncRight.Size = new System.Drawing.Size(9, 12);
            lblMskIncRight.TabIndex = 12;
            lblMskIncRight.Text = ")";
            // 
            // lblMskIncLeft
            // 
            lblMskIncLeft.AutoSize = true;
            lblMskIncLeft.Location = new System.Drawing.Point(3, 5);
            lblMskIncLeft.Name = "lblMskIncLeft";
            lblMskIncLeft.Size = new System.Drawing.Size(9, 12);
            lblMskIncLeft.TabIndex = 11;
            lblMskIncLeft.Text = "(";
            // 
            // ckbMskInclude0
            // 
            ckbMskInclude0.AutoSize = true;
            ckbMskInclude0.Location = new System.Drawing.Point(15, 4);
            ckbMskInclude0.Name = "ckbMskInclude0";
            ckbMskInclude0.Size = new System.Drawing.Size(69, 16);
            ckbMskInclude0.TabIndex = 10;
            ckbMskInclude0.Text = "0 or less";
            ckbMskInclude0.UseVisualStyleBackColor = true;
            // 
            // ntbMskGreater
            // 
            ntbMskGreater.Location = new System.Drawing.Point(104, 38);
            ntbMskGreater.Name = "ntbMskGreater";
            ntbMskGreater.Size = new System.Drawing.Size(75, 19);
            ntbMskGreater.TabIndex = 3;
            ntbMskGreater.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbMskGreater.Enter += new System.EventHandler(control_Enter);
            ntbMskGreater.Leave += new System.EventHandler(ntb_Leave);
            // 
            // ckbMskGreater
            // 
            ckbMskGreater.AutoSize = true;
            ckbMskGreater.Location = new System.Drawing.Point(6, 40);
            ckbMskGreater.Name = "ckbMskGreater";
            ckbMskGreater.Size = new System.Drawing.Size(88, 16);
            ckbMskGreater.TabIndex = 2;
            ckbMskGreater.Text = "Greater than";
            ckbMskGreater.UseVisualStyleBackColor = true;
            ckbMskGreater.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // pnlMskRange
            // 
            pnlMskRange.Controls.Add(grpMskRange);
            pnlMskRange.Controls.Add(btnMskAddRange);
            pnlMskRange.Controls.Add(lstvMskRange);
            pnlMskRange.Location = new System.Drawing.Point(10, 81);
            pnlMskRange.Name = "pnlMskRange";
            pnlMskRange.Size = new System.Drawing.Size(496, 156);
            pnlMskRange.TabIndex = 5;
            // 
            // grpMskRange
            // 
            grpMskRange.Controls.Add(pnlMskRangeLt);
            grpMskRange.Controls.Add(pnlMskRangeSt);
            grpMskRange.Controls.Add(pbxMsk);
            grpMskRange.Location = new System.Drawing.Point(246, 5);
            grpMskRange.Name = "grpMskRange";
            grpMskRange.Size = new System.Drawing.Size(233, 110);
            grpMskRange.TabIndex = 15;
            grpMskRange.TabStop = false;
            grpMskRange.Text = "Square mask";
            // 
            // pnlMskRangeLt
            // 
            pnlMskRangeLt.Controls.Add(label22);
            pnlMskRangeLt.Controls.Add(label19);
            pnlMskRangeLt.Controls.Add(ntbMskRightY);
            pnlMskRangeLt.Controls.Add(label12);
            pnlMskRangeLt.Controls.Add(ntbMskRightX);
            pnlMskRangeLt.Controls.Add(label13);
            pnlMskRangeLt.Location = new System.Drawing.Point(62, 82);
            pnlMskRangeLt.Name = "pnlMskRangeLt";
            pnlMskRangeLt.Size = new System.Drawing.Size(165, 24);
            pnlMskRangeLt.TabIndex = 3;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label22.Location = new System.Drawing.Point(32, 5);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(8, 11);
            label22.TabIndex = 19;
            label22.Text = "(";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label19.Location = new System.Drawing.Point(149, 5);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(8, 11);
            label19.TabIndex = 18;
            label19.Text = ")";
            // 
            // ntbMskRightY
            // 
            ntbMskRightY.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ntbMskRightY.Location = new System.Drawing.Point(101, 2);
            ntbMskRightY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskRightY.Name = "ntbMskRightY";
            ntbMskRightY.Size = new System.Drawing.Size(45, 18);
            ntbMskRightY.TabIndex = 2;
            ntbMskRightY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbMskRightY.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskRightY.Enter += new System.EventHandler(control_Enter);
            ntbMskRightY.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label12.Location = new System.Drawing.Point(91, 5);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(7, 11);
            label12.TabIndex = 16;
            label12.Text = ",";
            // 
            // ntbMskRightX
            // 
            ntbMskRightX.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ntbMskRightX.Location = new System.Drawing.Point(43, 2);
            ntbMskRightX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskRightX.Name = "ntbMskRightX";
            ntbMskRightX.Size = new System.Drawing.Size(45, 18);
            ntbMskRightX.TabIndex = 1;
            ntbMskRightX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbMskRightX.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskRightX.Enter += new System.EventHandler(control_Enter);
            ntbMskRightX.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label13.Location = new System.Drawing.Point(5, 5);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(25, 11);
            label13.TabIndex = 14;
            label13.Text = "Last";
            // 
            // pnlMskRangeSt
            // 
            pnlMskRangeSt.Controls.Add(label21);
            pnlMskRangeSt.Controls.Add(label10);
            pnlMskRangeSt.Controls.Add(ntbMskLeftY);
            pnlMskRangeSt.Controls.Add(label11);
            pnlMskRangeSt.Controls.Add(label14);
            pnlMskRangeSt.Controls.Add(ntbMskLeftX);
            pnlMskRangeSt.Location = new System.Drawing.Point(4, 14);
            pnlMskRangeSt.Name = "pnlMskRangeSt";
            pnlMskRangeSt.Size = new System.Drawing.Size(162, 23);
            pnlMskRangeSt.TabIndex = 2;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label21.Location = new System.Drawing.Point(33, 5);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(8, 11);
            label21.TabIndex = 17;
            label21.Text = "(";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label10.Location = new System.Drawing.Point(150, 5);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(8, 11);
            label10.TabIndex = 16;
            label10.Text = ")";
            // 
            // ntbMskLeftY
            // 
            ntbMskLeftY.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ntbMskLeftY.Location = new System.Drawing.Point(102, 2);
            ntbMskLeftY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskLeftY.Name = "ntbMskLeftY";
            ntbMskLeftY.Size = new System.Drawing.Size(45, 18);
            ntbMskLeftY.TabIndex = 2;
            ntbMskLeftY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbMskLeftY.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskLeftY.Enter += new System.EventHandler(control_Enter);
            ntbMskLeftY.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label11.Location = new System.Drawing.Point(92, 5);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(7, 11);
            label11.TabIndex = 14;
            label11.Text = ",";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label14.Location = new System.Drawing.Point(5, 5);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(UCL_TOP, 11);
            label14.TabIndex = 13;
            label14.Text = "Start";
            // 
            // ntbMskLeftX
            // 
            ntbMskLeftX.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            ntbMskLeftX.Location = new System.Drawing.Point(44, 2);
            ntbMskLeftX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskLeftX.Name = "ntbMskLeftX";
            ntbMskLeftX.Size = new System.Drawing.Size(45, 18);
            ntbMskLeftX.TabIndex = 1;
            ntbMskLeftX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbMskLeftX.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            ntbMskLeftX.Enter += new System.EventHandler(control_Enter);
            ntbMskLeftX.Leave += new System.EventHandler(ntb_Leave);
            // 
            // pbxMsk
            // 
            pbxMsk.Location = new System.Drawing.Point(UCL_TOP, 40);
            pbxMsk.Name = "pbxMsk";
            pbxMsk.Size = new System.Drawing.Size(64, 40);
            pbxMsk.TabIndex = 15;
            pbxMsk.TabStop = false;
            // 
            // btnMskAddRange
            // 
            btnMskAddRange.Location = new System.Drawing.Point(424, 117);
            btnMskAddRange.Name = "btnMskAddRange";
            btnMskAddRange.Size = new System.Drawing.Size(55, 23);
            btnMskAddRange.TabIndex = 4;
            btnMskAddRange.Text = "Add";
            btnMskAddRange.UseVisualStyleBackColor = true;
            btnMskAddRange.Click += new System.EventHandler(btnMskAddRange_Click);
            // 
            // lstvMskRange
            // 
            lstvMskRange.CheckBoxes = true;
            lstvMskRange.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lstvMskRange.Location = new System.Drawing.Point(3, 5);
            lstvMskRange.Name = "lstvMskRange";
            lstvMskRange.Size = new System.Drawing.Size(235, 129);
            lstvMskRange.TabIndex = 1;
            lstvMskRange.UseCompatibleStateImageBehavior = false;
            lstvMskRange.View = System.Windows.Forms.View.Details;
            // 
            // ckbMskRange
            // 
            ckbMskRange.AutoSize = true;
            ckbMskRange.Location = new System.Drawing.Point(6, 62);
            ckbMskRange.Name = "ckbMskRange";
            ckbMskRange.Size = new System.Drawing.Size(90, 16);
            ckbMskRange.TabIndex = 4;
            ckbMskRange.Text = "Square mask";
            ckbMskRange.UseVisualStyleBackColor = true;
            ckbMskRange.CheckedChanged += new System.EventHandler(ckbMskRange_CheckedChanged);
            // 
            // ckbMskLess0
            // 
            ckbMskLess0.AutoSize = true;
            ckbMskLess0.Location = new System.Drawing.Point(6, 18);
            ckbMskLess0.Name = "ckbMskLess0";
            ckbMskLess0.Size = new System.Drawing.Size(84, 16);
            ckbMskLess0.TabIndex = 1;
            ckbMskLess0.Text = "Less then 0";
            ckbMskLess0.UseVisualStyleBackColor = true;
            ckbMskLess0.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // btnMskSet
            // 
            btnMskSet.Location = new System.Drawing.Point(445, 13);
            btnMskSet.Name = "btnMskSet";
            btnMskSet.Size = new System.Drawing.Size(75, 23);
            btnMskSet.TabIndex = 6;
            btnMskSet.Text = "Set";
            btnMskSet.UseVisualStyleBackColor = true;
            btnMskSet.Click += new System.EventHandler(btnMskSet_Click);
            // 
            // btnMskSave
            // 
            btnMskSave.Location = new System.Drawing.Point(480, 577);
            btnMskSave.Name = "btnMskSave";
            btnMskSave.Size = new System.Drawing.Size(75, 23);
            btnMskSave.TabIndex = 1;
            btnMskSave.Text = "Save";
            btnMskSave.UseVisualStyleBackColor = true;
            btnMskSave.Click += new System.EventHandler(btnMskSave_Click);
            // 
            // tbpM_2
            // 
            tbpM_2.Controls.Add(pnlOuterExe);
            tbpM_2.Controls.Add(grpCalFile);
            tbpM_2.Controls.Add(pnlRefine);
            tbpM_2.Controls.Add(btnCalSave);
            tbpM_2.Controls.Add(btnRegist);
            tbpM_2.Controls.Add(grpCalDetector);
            tbpM_2.Controls.Add(grpCalSetting);
            tbpM_2.Location = new System.Drawing.Point(4, 22);
            tbpM_2.Name = "tbpM_2";
            tbpM_2.Padding = new System.Windows.Forms.Padding(3);
            tbpM_2.Size = new System.Drawing.Size(1134, 605);
            tbpM_2.TabIndex = 1;
            tbpM_2.Text = "Calibration";
            tbpM_2.UseVisualStyleBackColor = true;
            // 
            // pnlOuterExe
            // 
            pnlOuterExe.Controls.Add(label49);
            pnlOuterExe.Controls.Add(lblOuterExe);
            pnlOuterExe.Location = new System.Drawing.Point(6, 538);
            pnlOuterExe.Name = "pnlOuterExe";
            pnlOuterExe.Size = new System.Drawing.Size(554, 23);
            pnlOuterExe.TabIndex = 7;
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Location = new System.Drawing.Point(6, 6);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(58, 12);
            label49.TabIndex = 1;
            label49.Text = "OuterExe :";
            // 
            // lblOuterExe
            // 
            lblOuterExe.AutoSize = true;
            lblOuterExe.ForeColor = System.Drawing.Color.MediumBlue;
            lblOuterExe.Location = new System.Drawing.Point(68, 6);
            lblOuterExe.Name = "lblOuterExe";
            lblOuterExe.Size = new System.Drawing.Size(23, 12);
            lblOuterExe.TabIndex = 0;
            lblOuterExe.Text = DEF_STR;
            // 
            // grpCalFile
            // 
            grpCalFile.Controls.Add(txtCalLoadFile);
            grpCalFile.Controls.Add(btnCalLoad);
            grpCalFile.Location = new System.Drawing.Point(7, 7);
            grpCalFile.Name = "grpCalFile";
            grpCalFile.Size = new System.Drawing.Size(548, 50);
            grpCalFile.TabIndex = 2;
            grpCalFile.TabStop = false;
            grpCalFile.Text = "Calibraton file";
            // 
            // txtCalLoadFile
            // 
            txtCalLoadFile.BackColor = System.Drawing.SystemColors.Control;
            txtCalLoadFile.Location = new System.Drawing.Point(63, 20);
            txtCalLoadFile.Name = "txtCalLoadFile";
            txtCalLoadFile.ReadOnly = true;
            txtCalLoadFile.Size = new System.Drawing.Size(469, 19);
            txtCalLoadFile.TabIndex = 2;
            txtCalLoadFile.TabStop = false;
            // 
            // btnCalLoad
            // 
            btnCalLoad.Location = new System.Drawing.Point(6, 18);
            btnCalLoad.Name = "btnCalLoad";
            btnCalLoad.Size = new System.Drawing.Size(55, 23);
            btnCalLoad.TabIndex = 1;
            btnCalLoad.Text = "File";
            btnCalLoad.UseVisualStyleBackColor = true;
            btnCalLoad.Click += new System.EventHandler(btnCalLoad_Click);
            // 
            // pnlRefine
            // 
            pnlRefine.Controls.Add(ckbPltDisplay);
            pnlRefine.Controls.Add(label37);
            pnlRefine.Controls.Add(ntbSector);
            pnlRefine.Controls.Add(btnRefine);
            pnlRefine.Location = new System.Drawing.Point(6, 513);
            pnlRefine.Name = "pnlRefine";
            pnlRefine.Size = new System.Drawing.Size(554, 25);
            pnlRefine.TabIndex = 5;
            // 
            // ckbPltDisplay
            // 
            ckbPltDisplay.AutoSize = true;
            ckbPltDisplay.Location = new System.Drawing.Point(167, 5);
            ckbPltDisplay.Name = "ckbPltDisplay";
            ckbPltDisplay.Size = new System.Drawing.Size(84, 16);
            ckbPltDisplay.TabIndex = 45;
            ckbPltDisplay.Text = "Plot display";
            ckbPltDisplay.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Location = new System.Drawing.Point(6, 6);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(70, 12);
            label37.TabIndex = 44;
            label37.Text = "Num sectors";
            // 
            // ntbSector
            // 
            ntbSector.Location = new System.Drawing.Point(82, 4);
            ntbSector.Name = "ntbSector";
            ntbSector.Size = new System.Drawing.Size(61, 19);
            ntbSector.TabIndex = 1;
            ntbSector.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbSector.Enter += new System.EventHandler(control_Enter);
            ntbSector.Leave += new System.EventHandler(ntb_Leave);
            // 
            // btnRefine
            // 
            btnRefine.Location = new System.Drawing.Point(474, 1);
            btnRefine.Name = "btnRefine";
            btnRefine.Size = new System.Drawing.Size(75, 23);
            btnRefine.TabIndex = 2;
            btnRefine.Text = "Start";
            btnRefine.UseVisualStyleBackColor = true;
            btnRefine.Click += new System.EventHandler(btnRefine_Click);
            // 
            // btnCalSave
            // 
            btnCalSave.Location = new System.Drawing.Point(480, 577);
            btnCalSave.Name = "btnCalSave";
            btnCalSave.Size = new System.Drawing.Size(75, 23);
            btnCalSave.TabIndex = 1;
            btnCalSave.Text = "Save";
            btnCalSave.UseVisualStyleBackColor = true;
            btnCalSave.Click += new System.EventHandler(btnCalSave_Click);
            // 
            // btnRegist
            // 
            btnRegist.Location = new System.Drawing.Point(402, 577);
            btnRegist.Name = "btnRegist";
            btnRegist.Size = new System.Drawing.Size(75, 23);
            btnRegist.TabIndex = 6;
            btnRegist.Text = "Regist";
            btnRegist.UseVisualStyleBackColor = true;
            btnRegist.Click += new System.EventHandler(btnRegist_Click);
            // 
            // grpCalDetector
            // 
            grpCalDetector.Controls.Add(lblCalDetcFileType);
            grpCalDetector.Controls.Add(lblCalDetcName);
            grpCalDetector.Controls.Add(lblCalDetcModel);
            grpCalDetector.Controls.Add(label38);
            grpCalDetector.Controls.Add(label40);
            grpCalDetector.Controls.Add(label44);
            grpCalDetector.Location = new System.Drawing.Point(7, 63);
            grpCalDetector.Name = "grpCalDetector";
            grpCalDetector.Size = new System.Drawing.Size(548, 59);
            grpCalDetector.TabIndex = 4;
            grpCalDetector.TabStop = false;
            grpCalDetector.Text = "Detector";
            // 
            // lblCalDetcFileType
            // 
            lblCalDetcFileType.AutoSize = true;
            lblCalDetcFileType.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblCalDetcFileType.ForeColor = System.Drawing.Color.MediumBlue;
            lblCalDetcFileType.Location = new System.Drawing.Point(359, 17);
            lblCalDetcFileType.Name = "lblCalDetcFileType";
            lblCalDetcFileType.Size = new System.Drawing.Size(61, 13);
            lblCalDetcFileType.TabIndex = 41;
            lblCalDetcFileType.Text = "File Type:";
            // 
            // lblCalDetcName
            // 
            lblCalDetcName.AutoSize = true;
            lblCalDetcName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblCalDetcName.ForeColor = System.Drawing.Color.MediumBlue;
            lblCalDetcName.Location = new System.Drawing.Point(54, 17);
            lblCalDetcName.Name = "lblCalDetcName";
            lblCalDetcName.Size = new System.Drawing.Size(61, 13);
            lblCalDetcName.TabIndex = 40;
            lblCalDetcName.Text = "File Type:";
            // 
            // lblCalDetcModel
            // 
            lblCalDetcModel.AutoSize = true;
            lblCalDetcModel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblCalDetcModel.ForeColor = System.Drawing.Color.MediumBlue;
            lblCalDetcModel.Location = new System.Drawing.Point(54, 37);
            lblCalDetcModel.Name = "lblCalDetcModel";
            lblCalDetcModel.Size = new System.Drawing.Size(92, 13);
            lblCalDetcModel.TabIndex = 39;
            lblCalDetcModel.Text = "Detector Type:";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new System.Drawing.Point(303, 17);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(52, 12);
            label38.TabIndex = 18;
            label38.Text = "File type:";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new System.Drawing.Point(11, 17);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(36, 12);
            label40.TabIndex = 13;
            label40.Text = "Name:";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Location = new System.Drawing.Point(11, 37);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(37, 12);
            label44.TabIndex = 6;
            label44.Text = "Model:";
            // 
            // grpCalSetting
            // 
            grpCalSetting.Controls.Add(btnCalMaskClear);
            grpCalSetting.Controls.Add(btnRefRedraw);
            grpCalSetting.Controls.Add(ckbRefDisplay);
            grpCalSetting.Controls.Add(label51);
            grpCalSetting.Controls.Add(btnCalDraw);
            grpCalSetting.Controls.Add(pnlCalImg);
            grpCalSetting.Controls.Add(pnlCalMask);
            grpCalSetting.Controls.Add(grpCalWLSD);
            grpCalSetting.Controls.Add(grpRefTilts);
            grpCalSetting.Controls.Add(grpCalBC);
            grpCalSetting.Controls.Add(grpCalCalibrant);
            grpCalSetting.Controls.Add(label32);
            grpCalSetting.Location = new System.Drawing.Point(7, 126);
            grpCalSetting.Name = "grpCalSetting";
            grpCalSetting.Size = new System.Drawing.Size(548, 358);
            grpCalSetting.TabIndex = 3;
            grpCalSetting.TabStop = false;
            grpCalSetting.Text = "Setting";
            // 
            // btnCalMaskClear
            // 
            btnCalMaskClear.Location = new System.Drawing.Point(478, 116);
            btnCalMaskClear.Name = "btnCalMaskClear";
            btnCalMaskClear.Size = new System.Drawing.Size(55, 23);
            btnCalMaskClear.TabIndex = 51;
            btnCalMaskClear.Text = "Clear";
            btnCalMaskClear.UseVisualStyleBackColor = true;
            btnCalMaskClear.Click += new System.EventHandler(btnMaskClear_Click);
            // 
            // btnRefRedraw
            // 
            btnRefRedraw.Location = new System.Drawing.Point(223, 327);
            btnRefRedraw.Name = "btnRefRedraw";
            btnRefRedraw.Size = new System.Drawing.Size(55, 23);
            btnRefRedraw.TabIndex = 49;
            btnRefRedraw.Text = "Redraw";
            btnRefRedraw.UseVisualStyleBackColor = true;
            btnRefRedraw.Click += new System.EventHandler(btnRefRedraw_Click);
            // 
            // ckbRefDisplay
            // 
            ckbRefDisplay.AutoSize = true;
            ckbRefDisplay.Location = new System.Drawing.Point(148, 331);
            ckbRefDisplay.Name = "ckbRefDisplay";
            ckbRefDisplay.Size = new System.Drawing.Size(62, 16);
            ckbRefDisplay.TabIndex = 48;
            ckbRefDisplay.Text = "Display";
            ckbRefDisplay.UseVisualStyleBackColor = true;
            ckbRefDisplay.CheckedChanged += new System.EventHandler(ckbRefDisplay_CheckedChanged);
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Location = new System.Drawing.Point(9, 75);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(54, 12);
            label51.TabIndex = 46;
            label51.Text = "Mask file:";
            // 
            // btnCalDraw
            // 
            btnCalDraw.Location = new System.Drawing.Point(460, 13);
            btnCalDraw.Name = "btnCalDraw";
            btnCalDraw.Size = new System.Drawing.Size(75, 23);
            btnCalDraw.TabIndex = 1;
            btnCalDraw.Text = "Draw";
            btnCalDraw.UseVisualStyleBackColor = true;
            btnCalDraw.Click += new System.EventHandler(btnMskDraw_Click);
            // 
            // pnlCalImg
            // 
            pnlCalImg.Controls.Add(btnCalImgBrowse);
            pnlCalImg.Controls.Add(txtCalImgFile);
            pnlCalImg.Location = new System.Drawing.Point(11, 46);
            pnlCalImg.Name = "pnlCalImg";
            pnlCalImg.Size = new System.Drawing.Size(525, 25);
            pnlCalImg.TabIndex = 2;
            // 
            // btnCalImgBrowse
            // 
            btnCalImgBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnCalImgBrowse.Image")));
            btnCalImgBrowse.Location = new System.Drawing.Point(487, 1);
            btnCalImgBrowse.Name = "btnCalImgBrowse";
            btnCalImgBrowse.Size = new System.Drawing.Size(35, 23);
            btnCalImgBrowse.TabIndex = 2;
            btnCalImgBrowse.UseVisualStyleBackColor = true;
            btnCalImgBrowse.Click += new System.EventHandler(btnImgBrowse_Click);
            // 
            // txtCalImgFile
            // 
            txtCalImgFile.BackColor = System.Drawing.SystemColors.Window;
            txtCalImgFile.Location = new System.Drawing.Point(3, 3);
            txtCalImgFile.Name = "txtCalImgFile";
            txtCalImgFile.Size = new System.Drawing.Size(480, 19);
            txtCalImgFile.TabIndex = 1;
            txtCalImgFile.TabStop = false;
            txtCalImgFile.Enter += new System.EventHandler(control_Enter);
            txtCalImgFile.Leave += new System.EventHandler(control_Leave);
            // 
            // pnlCalMask
            // 
            pnlCalMask.Controls.Add(btnCalMaskBrowse);
            pnlCalMask.Controls.Add(txtCalMaskFile);
            pnlCalMask.Location = new System.Drawing.Point(11, 90);
            pnlCalMask.Name = "pnlCalMask";
            pnlCalMask.Size = new System.Drawing.Size(527, 25);
            pnlCalMask.TabIndex = 3;
            // 
            // btnCalMaskBrowse
            // 
            btnCalMaskBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnCalMaskBrowse.Image")));
            btnCalMaskBrowse.Location = new System.Drawing.Point(487, 1);
            btnCalMaskBrowse.Name = "btnCalMaskBrowse";
            btnCalMaskBrowse.Size = new System.Drawing.Size(35, 23);
            btnCalMaskBrowse.TabIndex = 2;
            btnCalMaskBrowse.UseVisualStyleBackColor = true;
            btnCalMaskBrowse.Click += new System.EventHandler(btnMaskBrowse_Click);
            // 
            // txtCalMaskFile
            // 
            txtCalMaskFile.BackColor = System.Drawing.SystemColors.Window;
            txtCalMaskFile.Location = new System.Drawing.Point(3, 3);
            txtCalMaskFile.Name = "txtCalMaskFile";
            txtCalMaskFile.Size = new System.Drawing.Size(480, 19);
            txtCalMaskFile.TabIndex = 1;
            txtCalMaskFile.TabStop = false;
            txtCalMaskFile.Enter += new System.EventHandler(control_Enter);
            txtCalMaskFile.Leave += new System.EventHandler(control_Leave);
            // 
            // grpCalWLSD
            // 
            grpCalWLSD.Controls.Add(label3);
            grpCalWLSD.Controls.Add(ckbRefWL);
            grpCalWLSD.Controls.Add(pnlInput01);
            grpCalWLSD.Location = new System.Drawing.Point(5, 189);
            grpCalWLSD.Name = "grpCalWLSD";
            grpCalWLSD.Size = new System.Drawing.Size(273, 86);
            grpCalWLSD.TabIndex = 5;
            grpCalWLSD.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(23, 16);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(203, 12);
            label3.TabIndex = 3;
            label3.Text = "* Choose the value you want to refine.";
            // 
            // ckbRefWL
            // 
            ckbRefWL.AutoSize = true;
            ckbRefWL.BackColor = System.Drawing.Color.White;
            ckbRefWL.Location = new System.Drawing.Point(7, 0);
            ckbRefWL.Name = "ckbRefWL";
            ckbRefWL.Size = new System.Drawing.Size(223, 16);
            ckbRefWL.TabIndex = 1;
            ckbRefWL.Text = "Refine Wavelength or Camera distance";
            ckbRefWL.UseVisualStyleBackColor = false;
            // 
            // pnlInput01
            // 
            pnlInput01.Controls.Add(ntbDistance);
            pnlInput01.Controls.Add(ntbWaveLength);
            pnlInput01.Controls.Add(rdbDistance);
            pnlInput01.Controls.Add(rdbWavelength);
            pnlInput01.Location = new System.Drawing.Point(12, 31);
            pnlInput01.Name = "pnlInput01";
            pnlInput01.Size = new System.Drawing.Size(255, 47);
            pnlInput01.TabIndex = 2;
            // 
            // ntbDistance
            // 
            ntbDistance.DecimalPlaces = 5;
            ntbDistance.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbDistance.Location = new System.Drawing.Point(149, 24);
            ntbDistance.Name = "ntbDistance";
            ntbDistance.Size = new System.Drawing.Size(95, 19);
            ntbDistance.TabIndex = 4;
            ntbDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbDistance.Enter += new System.EventHandler(control_refineEnter);
            ntbDistance.Leave += new System.EventHandler(ntb_Leave);
            // 
            // ntbWaveLength
            // 
            ntbWaveLength.DecimalPlaces = 5;
            ntbWaveLength.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbWaveLength.Location = new System.Drawing.Point(149, 3);
            ntbWaveLength.Name = "ntbWaveLength";
            ntbWaveLength.Size = new System.Drawing.Size(95, 19);
            ntbWaveLength.TabIndex = 2;
            ntbWaveLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbWaveLength.Enter += new System.EventHandler(control_refineEnter);
            ntbWaveLength.Leave += new System.EventHandler(ntb_Leave);
            // 
            // rdbDistance
            // 
            rdbDistance.AutoSize = true;
            rdbDistance.Location = new System.Drawing.Point(3, 24);
            rdbDistance.Name = "rdbDistance";
            rdbDistance.Size = new System.Drawing.Size(139, 16);
            rdbDistance.TabIndex = 3;
            rdbDistance.TabStop = true;
            rdbDistance.Text = "Camera distance [mm]";
            rdbDistance.UseVisualStyleBackColor = true;
            // 
            // rdbWavelength
            // 
            rdbWavelength.AutoSize = true;
            rdbWavelength.Location = new System.Drawing.Point(3, 3);
            rdbWavelength.Name = "rdbWavelength";
            rdbWavelength.Size = new System.Drawing.Size(101, 16);
            rdbWavelength.TabIndex = 1;
            rdbWavelength.TabStop = true;
            rdbWavelength.Text = "Wavelength [A]";
            rdbWavelength.UseVisualStyleBackColor = true;
            // 
            // grpRefTilts
            // 
            grpRefTilts.Controls.Add(label27);
            grpRefTilts.Controls.Add(ckbRefTitls);
            grpRefTilts.Controls.Add(label41);
            grpRefTilts.Controls.Add(label42);
            grpRefTilts.Controls.Add(ntbVertical);
            grpRefTilts.Controls.Add(ntbHorizontal);
            grpRefTilts.Location = new System.Drawing.Point(5, 279);
            grpRefTilts.Name = "grpRefTilts";
            grpRefTilts.Size = new System.Drawing.Size(273, 47);
            grpRefTilts.TabIndex = 6;
            grpRefTilts.TabStop = false;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point(223, 20);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(47, 12);
            label27.TabIndex = 38;
            label27.Text = "[degree]";
            // 
            // ckbRefTitls
            // 
            ckbRefTitls.AutoSize = true;
            ckbRefTitls.BackColor = System.Drawing.Color.White;
            ckbRefTitls.Location = new System.Drawing.Point(7, 0);
            ckbRefTitls.Name = "ckbRefTitls";
            ckbRefTitls.Size = new System.Drawing.Size(84, 16);
            ckbRefTitls.TabIndex = 1;
            ckbRefTitls.Text = "Refine Tilts";
            ckbRefTitls.UseVisualStyleBackColor = false;
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Location = new System.Drawing.Point(120, 20);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(13, 12);
            label41.TabIndex = 37;
            label41.Text = "V";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Location = new System.Drawing.Point(13, 20);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(13, 12);
            label42.TabIndex = 36;
            label42.Text = "H";
            // 
            // ntbVertical
            // 
            ntbVertical.DecimalPlaces = 5;
            ntbVertical.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbVertical.Location = new System.Drawing.Point(139, 16);
            ntbVertical.Name = "ntbVertical";
            ntbVertical.Size = new System.Drawing.Size(75, 19);
            ntbVertical.TabIndex = 3;
            ntbVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbVertical.Enter += new System.EventHandler(control_refineEnter);
            ntbVertical.Leave += new System.EventHandler(ntb_Leave);
            // 
            // ntbHorizontal
            // 
            ntbHorizontal.DecimalPlaces = 5;
            ntbHorizontal.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbHorizontal.Location = new System.Drawing.Point(32, 16);
            ntbHorizontal.Name = "ntbHorizontal";
            ntbHorizontal.Size = new System.Drawing.Size(75, 19);
            ntbHorizontal.TabIndex = 2;
            ntbHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbHorizontal.Enter += new System.EventHandler(control_refineEnter);
            ntbHorizontal.Leave += new System.EventHandler(ntb_Leave);
            // 
            // grpCalBC
            // 
            grpCalBC.Controls.Add(pnlCalRefBC);
            grpCalBC.Controls.Add(ckbRefBC);
            grpCalBC.Location = new System.Drawing.Point(5, 136);
            grpCalBC.Name = "grpCalBC";
            grpCalBC.Size = new System.Drawing.Size(273, 49);
            grpCalBC.TabIndex = 4;
            grpCalBC.TabStop = false;
            // 
            // pnlCalRefBC
            // 
            pnlCalRefBC.Controls.Add(label26);
            pnlCalRefBC.Controls.Add(label33);
            pnlCalRefBC.Controls.Add(label34);
            pnlCalRefBC.Controls.Add(ntbCenterY);
            pnlCalRefBC.Controls.Add(ntbCenterX);
            pnlCalRefBC.Location = new System.Drawing.Point(10, 16);
            pnlCalRefBC.Name = "pnlCalRefBC";
            pnlCalRefBC.Size = new System.Drawing.Size(263, BACKPANEL_HEIGHT);
            pnlCalRefBC.TabIndex = 2;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(217, 6);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(25, 12);
            label26.TabIndex = 12;
            label26.Text = "[px]";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new System.Drawing.Point(114, 6);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(12, 12);
            label33.TabIndex = 11;
            label33.Text = "Y";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new System.Drawing.Point(4, 6);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(12, 12);
            label34.TabIndex = 9;
            label34.Text = "X";
            // 
            // ntbCenterY
            // 
            ntbCenterY.DecimalPlaces = 5;
            ntbCenterY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbCenterY.Location = new System.Drawing.Point(131, 3);
            ntbCenterY.Name = "ntbCenterY";
            ntbCenterY.Size = new System.Drawing.Size(75, 19);
            ntbCenterY.TabIndex = 2;
            ntbCenterY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbCenterY.Enter += new System.EventHandler(control_refineEnter);
            ntbCenterY.Leave += new System.EventHandler(ntbCenter_Leave);
            // 
            // ntbCenterX
            // 
            ntbCenterX.DecimalPlaces = 5;
            ntbCenterX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbCenterX.Location = new System.Drawing.Point(21, 3);
            ntbCenterX.Name = "ntbCenterX";
            ntbCenterX.Size = new System.Drawing.Size(75, 19);
            ntbCenterX.TabIndex = 1;
            ntbCenterX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbCenterX.Enter += new System.EventHandler(control_refineEnter);
            ntbCenterX.Leave += new System.EventHandler(ntbCenter_Leave);
            // 
            // ckbRefBC
            // 
            ckbRefBC.AutoSize = true;
            ckbRefBC.BackColor = System.Drawing.Color.White;
            ckbRefBC.Location = new System.Drawing.Point(7, 0);
            ckbRefBC.Name = "ckbRefBC";
            ckbRefBC.Size = new System.Drawing.Size(124, 16);
            ckbRefBC.TabIndex = 1;
            ckbRefBC.Text = "Refine BeamCenter";
            ckbRefBC.UseVisualStyleBackColor = false;
            // 
            // grpCalCalibrant
            // 
            grpCalCalibrant.Controls.Add(btnCalibLoad);
            grpCalCalibrant.Controls.Add(vsbChb);
            grpCalCalibrant.Controls.Add(pnlCalAdd);
            grpCalCalibrant.Controls.Add(pnlD);
            grpCalCalibrant.Controls.Add(cmbCalibrant);
            grpCalCalibrant.Location = new System.Drawing.Point(284, 136);
            grpCalCalibrant.Name = "grpCalCalibrant";
            grpCalCalibrant.Size = new System.Drawing.Size(258, 216);
            grpCalCalibrant.TabIndex = 7;
            grpCalCalibrant.TabStop = false;
            grpCalCalibrant.Text = "Calibrant";
            // 
            // btnCalibLoad
            // 
            btnCalibLoad.Location = new System.Drawing.Point(177, 15);
            btnCalibLoad.Name = "btnCalibLoad";
            btnCalibLoad.Size = new System.Drawing.Size(55, 23);
            btnCalibLoad.TabIndex = 20;
            btnCalibLoad.Text = "Load";
            btnCalibLoad.UseVisualStyleBackColor = true;
            btnCalibLoad.Click += new System.EventHandler(btnCalibLoad_Click);
            // 
            // vsbChb
            // 
            vsbChb.Location = new System.Drawing.Point(218, 43);
            vsbChb.Name = "vsbChb";
            vsbChb.Size = new System.Drawing.Size(14, 136);
            vsbChb.TabIndex = 19;
            vsbChb.Scroll += new System.Windows.Forms.ScrollEventHandler(vsbChb_Scroll);
            // 
            // pnlCalAdd
            // 
            pnlCalAdd.Controls.Add(ntbD_AddN);
            pnlCalAdd.Controls.Add(label23);
            pnlCalAdd.Controls.Add(ntbD_AddW);
            pnlCalAdd.Controls.Add(label31);
            pnlCalAdd.Controls.Add(ntbD_Add);
            pnlCalAdd.Controls.Add(ckbAdd);
            pnlCalAdd.Location = new System.Drawing.Point(3, 183);
            pnlCalAdd.Name = "pnlCalAdd";
            pnlCalAdd.Size = new System.Drawing.Size(248, BACKPANEL_HEIGHT);
            pnlCalAdd.TabIndex = 3;
            // 
            // ntbD_AddN
            // 
            ntbD_AddN.Location = new System.Drawing.Point(151, 4);
            ntbD_AddN.Name = "ntbD_AddN";
            ntbD_AddN.Size = new System.Drawing.Size(35, 19);
            ntbD_AddN.TabIndex = 3;
            ntbD_AddN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbD_AddN.Value = new decimal(new int[] { 99, 0, 0, 0 });
            ntbD_AddN.Enter += new System.EventHandler(control_Enter);
            ntbD_AddN.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(135, 6);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(17, 12);
            label23.TabIndex = 18;
            label23.Text = "n=";
            // 
            // ntbD_AddW
            // 
            ntbD_AddW.Location = new System.Drawing.Point(209, 4);
            ntbD_AddW.Name = "ntbD_AddW";
            ntbD_AddW.Size = new System.Drawing.Size(35, 19);
            ntbD_AddW.TabIndex = 4;
            ntbD_AddW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbD_AddW.Value = new decimal(new int[] { 99, 0, 0, 0 });
            ntbD_AddW.Enter += new System.EventHandler(control_Enter);
            ntbD_AddW.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label31.Location = new System.Drawing.Point(188, 8);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(23, 11);
            label31.TabIndex = 3;
            label31.Text = "+/-";
            // 
            // ntbD_Add
            // 
            ntbD_Add.DecimalPlaces = 5;
            ntbD_Add.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbD_Add.Location = new System.Drawing.Point(61, 4);
            ntbD_Add.Name = "ntbD_Add";
            ntbD_Add.Size = new System.Drawing.Size(70, 19);
            ntbD_Add.TabIndex = 2;
            ntbD_Add.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbD_Add.Enter += new System.EventHandler(control_Enter);
            ntbD_Add.Leave += new System.EventHandler(ntb_Leave);
            // 
            // ckbAdd
            // 
            ckbAdd.AutoSize = true;
            ckbAdd.Location = new System.Drawing.Point(3, 5);
            ckbAdd.Name = "ckbAdd";
            ckbAdd.Size = new System.Drawing.Size(60, 16);
            ckbAdd.TabIndex = 1;
            ckbAdd.Text = "Add d=";
            ckbAdd.UseVisualStyleBackColor = true;
            // 
            // pnlD
            // 
            pnlD.BackColor = System.Drawing.SystemColors.Window;
            pnlD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlD.Location = new System.Drawing.Point(7, 43);
            pnlD.Name = "pnlD";
            pnlD.Size = new System.Drawing.Size(210, 136);
            pnlD.TabIndex = 2;
            // 
            // cmbCalibrant
            // 
            cmbCalibrant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbCalibrant.FormattingEnabled = true;
            cmbCalibrant.Location = new System.Drawing.Point(7, 17);
            cmbCalibrant.Name = "cmbCalibrant";
            cmbCalibrant.Size = new System.Drawing.Size(150, 20);
            cmbCalibrant.TabIndex = 1;
            cmbCalibrant.SelectedIndexChanged += new System.EventHandler(cmbCalibrant_SelectedIndexChanged);
            cmbCalibrant.Enter += new System.EventHandler(control_Enter);
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new System.Drawing.Point(9, 34);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(57, 12);
            label32.TabIndex = 10;
            label32.Text = "Image file:";
            // 
            // tbpM_3
            // 
            tbpM_3.Controls.Add(grpI_pUnit);
            tbpM_3.Controls.Add(btnAveAuto);
            tbpM_3.Controls.Add(grpAveCal);
            tbpM_3.Controls.Add(grpAveOutput);
            tbpM_3.Controls.Add(grpAveInput);
            tbpM_3.Controls.Add(btnAveRun);
            tbpM_3.Location = new System.Drawing.Point(4, 22);
            tbpM_3.Name = "tbpM_3";
            tbpM_3.Size = new System.Drawing.Size(1134, 605);
            tbpM_3.TabIndex = 2;
            tbpM_3.Text = "Averaging";
            tbpM_3.UseVisualStyleBackColor = true;
            // 
            // grpI_pUnit
            // 
            grpI_pUnit.Controls.Add(grpPrcRange);
            grpI_pUnit.Controls.Add(grpPrcAll);
            grpI_pUnit.Location = new System.Drawing.Point(7, 390);
            grpI_pUnit.Name = "grpI_pUnit";
            grpI_pUnit.Size = new System.Drawing.Size(548, 185);
            grpI_pUnit.TabIndex = 2;
            grpI_pUnit.TabStop = false;
            grpI_pUnit.Text = "Data processing";
            // 
            // grpPrcRange
            // 
            grpPrcRange.Controls.Add(btnRangeListDel);
            grpPrcRange.Controls.Add(lstvI_RangeList);
            grpPrcRange.Controls.Add(btnRangeListClear);
            grpPrcRange.Controls.Add(lblI_FileNum);
            grpPrcRange.Controls.Add(lstI_RangeItem);
            grpPrcRange.Controls.Add(btnAddRange);
            grpPrcRange.Location = new System.Drawing.Point(212, 12);
            grpPrcRange.Name = "grpPrcRange";
            grpPrcRange.Size = new System.Drawing.Size(330, 167);
            grpPrcRange.TabIndex = 7;
            grpPrcRange.TabStop = false;
            grpPrcRange.Text = "Range selection";
            // 
            // btnRangeListDel
            // 
            btnRangeListDel.Location = new System.Drawing.Point(268, 37);
            btnRangeListDel.Name = "btnRangeListDel";
            btnRangeListDel.Size = new System.Drawing.Size(55, 23);
            btnRangeListDel.TabIndex = 54;
            btnRangeListDel.Text = "Delete";
            btnRangeListDel.UseVisualStyleBackColor = true;
            btnRangeListDel.Click += new System.EventHandler(btnRangeListDel_Click);
            // 
            // lstvI_RangeList
            // 
            lstvI_RangeList.FullRowSelect = true;
            lstvI_RangeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lstvI_RangeList.Location = new System.Drawing.Point(6, 14);
            lstvI_RangeList.MultiSelect = false;
            lstvI_RangeList.Name = "lstvI_RangeList";
            lstvI_RangeList.Size = new System.Drawing.Size(256, 76);
            lstvI_RangeList.TabIndex = 1;
            lstvI_RangeList.UseCompatibleStateImageBehavior = false;
            lstvI_RangeList.SelectedIndexChanged += new System.EventHandler(lstvI_RangeList_SelectedIndexChanged);
            lstvI_RangeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(lstvI_RangeList_MouseDoubleClick);
            lstvI_RangeList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(lstvI_RangeList_PreviewKeyDown);
            // 
            // btnRangeListClear
            // 
            btnRangeListClear.Location = new System.Drawing.Point(268, 14);
            btnRangeListClear.Name = "btnRangeListClear";
            btnRangeListClear.Size = new System.Drawing.Size(55, 23);
            btnRangeListClear.TabIndex = 2;
            btnRangeListClear.Text = "Clear";
            btnRangeListClear.UseVisualStyleBackColor = true;
            btnRangeListClear.Click += new System.EventHandler(btnRangeListClear_Click);
            // 
            // lblI_FileNum
            // 
            lblI_FileNum.AutoSize = true;
            lblI_FileNum.Location = new System.Drawing.Point(241, 100);
            lblI_FileNum.Name = "lblI_FileNum";
            lblI_FileNum.Size = new System.Drawing.Size(50, 12);
            lblI_FileNum.TabIndex = 53;
            lblI_FileNum.Text = "NN Files";
            // 
            // lstI_RangeItem
            // 
            lstI_RangeItem.FormattingEnabled = true;
            lstI_RangeItem.ItemHeight = 12;
            lstI_RangeItem.Location = new System.Drawing.Point(6, 97);
            lstI_RangeItem.Name = "lstI_RangeItem";
            lstI_RangeItem.SelectionMode = System.Windows.Forms.SelectionMode.None;
            lstI_RangeItem.Size = new System.Drawing.Size(229, 64);
            lstI_RangeItem.TabIndex = 3;
            lstI_RangeItem.TabStop = false;
            // 
            // btnAddRange
            // 
            btnAddRange.Location = new System.Drawing.Point(268, 138);
            btnAddRange.Name = "btnAddRange";
            btnAddRange.Size = new System.Drawing.Size(55, 23);
            btnAddRange.TabIndex = 4;
            btnAddRange.Text = "Add";
            btnAddRange.UseVisualStyleBackColor = true;
            btnAddRange.Click += new System.EventHandler(btnAddRange_Click);
            // 
            // grpPrcAll
            // 
            grpPrcAll.Controls.Add(label25);
            grpPrcAll.Controls.Add(pnlAveProcAll);
            grpPrcAll.Controls.Add(ckbPrcUnit_2);
            grpPrcAll.Controls.Add(ckbPrcUnit_1);
            grpPrcAll.Location = new System.Drawing.Point(7, 12);
            grpPrcAll.Name = "grpPrcAll";
            grpPrcAll.Size = new System.Drawing.Size(199, 124);
            grpPrcAll.TabIndex = 6;
            grpPrcAll.TabStop = false;
            grpPrcAll.Text = "All";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point(8, 14);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(142, 12);
            label25.TabIndex = 7;
            label25.Text = "All files in the input folder.";
            // 
            // pnlAveProcAll
            // 
            pnlAveProcAll.Controls.Add(label20);
            pnlAveProcAll.Controls.Add(txtAveProcAll);
            pnlAveProcAll.Location = new System.Drawing.Point(11, 74);
            pnlAveProcAll.Name = "pnlAveProcAll";
            pnlAveProcAll.Size = new System.Drawing.Size(183, 43);
            pnlAveProcAll.TabIndex = 6;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(4, 2);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(72, 12);
            label20.TabIndex = 1;
            label20.Text = "Output name:";
            // 
            // txtAveProcAll
            // 
            txtAveProcAll.Location = new System.Drawing.Point(4, 16);
            txtAveProcAll.Name = "txtAveProcAll";
            txtAveProcAll.Size = new System.Drawing.Size(175, 19);
            txtAveProcAll.TabIndex = 1;
            txtAveProcAll.Enter += new System.EventHandler(control_Enter);
            txtAveProcAll.Leave += new System.EventHandler(control_Leave);
            // 
            // ckbPrcUnit_2
            // 
            ckbPrcUnit_2.AutoSize = true;
            ckbPrcUnit_2.Location = new System.Drawing.Point(9, 57);
            ckbPrcUnit_2.Name = "ckbPrcUnit_2";
            ckbPrcUnit_2.Size = new System.Drawing.Size(66, 16);
            ckbPrcUnit_2.TabIndex = 5;
            ckbPrcUnit_2.Text = "Average";
            ckbPrcUnit_2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            ckbPrcUnit_2.UseVisualStyleBackColor = true;
            ckbPrcUnit_2.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // ckbPrcUnit_1
            // 
            ckbPrcUnit_1.AutoSize = true;
            ckbPrcUnit_1.Location = new System.Drawing.Point(9, 35);
            ckbPrcUnit_1.Name = "ckbPrcUnit_1";
            ckbPrcUnit_1.Size = new System.Drawing.Size(72, 16);
            ckbPrcUnit_1.TabIndex = 4;
            ckbPrcUnit_1.Text = "Individual";
            ckbPrcUnit_1.UseVisualStyleBackColor = true;
            // 
            // btnAveAuto
            // 
            btnAveAuto.Location = new System.Drawing.Point(402, 577);
            btnAveAuto.Name = "btnAveAuto";
            btnAveAuto.Size = new System.Drawing.Size(75, 23);
            btnAveAuto.TabIndex = 1;
            btnAveAuto.Text = "Autorun";
            btnAveAuto.UseVisualStyleBackColor = true;
            btnAveAuto.Click += new System.EventHandler(btnAveAuto_Click);
            // 
            // grpAveCal
            // 
            grpAveCal.Controls.Add(label9);
            grpAveCal.Controls.Add(label8);
            grpAveCal.Controls.Add(label7);
            grpAveCal.Controls.Add(label6);
            grpAveCal.Controls.Add(label5);
            grpAveCal.Controls.Add(label4);
            grpAveCal.Controls.Add(lblAveDetcName);
            grpAveCal.Controls.Add(lblS_Center);
            grpAveCal.Controls.Add(lblS_Tilts);
            grpAveCal.Controls.Add(lblAveDetcModel);
            grpAveCal.Controls.Add(lblS_Distance);
            grpAveCal.Controls.Add(lblS_WaveLength);
            grpAveCal.Location = new System.Drawing.Point(7, 7);
            grpAveCal.Name = "grpAveCal";
            grpAveCal.Size = new System.Drawing.Size(548, 60);
            grpAveCal.TabIndex = 5;
            grpAveCal.TabStop = false;
            grpAveCal.Text = "Setting";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.ForeColor = System.Drawing.SystemColors.ControlText;
            label9.Location = new System.Drawing.Point(284, 13);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(85, 12);
            label9.TabIndex = 33;
            label9.Text = "Detector model:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = System.Drawing.SystemColors.ControlText;
            label8.Location = new System.Drawing.Point(11, 13);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(82, 12);
            label8.TabIndex = 32;
            label8.Text = "Detector name:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.ForeColor = System.Drawing.SystemColors.ControlText;
            label7.Location = new System.Drawing.Point(284, 28);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(30, 12);
            label7.TabIndex = 31;
            label7.Text = "Tilts:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ForeColor = System.Drawing.SystemColors.ControlText;
            label6.Location = new System.Drawing.Point(284, 43);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(70, 12);
            label6.TabIndex = 30;
            label6.Text = "BeamCenter:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ForeColor = System.Drawing.SystemColors.ControlText;
            label5.Location = new System.Drawing.Point(11, 43);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(95, 12);
            label5.TabIndex = UCL_TOP;
            label5.Text = "Camera Distance:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.SystemColors.ControlText;
            label4.Location = new System.Drawing.Point(11, 28);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(65, 12);
            label4.TabIndex = 28;
            label4.Text = "Wavelength:";
            // 
            // lblAveDetcName
            // 
            lblAveDetcName.AutoSize = true;
            lblAveDetcName.ForeColor = System.Drawing.Color.MediumBlue;
            lblAveDetcName.Location = new System.Drawing.Point(95, 13);
            lblAveDetcName.Name = "lblAveDetcName";
            lblAveDetcName.Size = new System.Drawing.Size(90, 12);
            lblAveDetcName.TabIndex = BACKPANEL_HEIGHT;
            lblAveDetcName.Text = "lblAveDetcName";
            // 
            // lblS_Center
            // 
            lblS_Center.AutoSize = true;
            lblS_Center.ForeColor = System.Drawing.Color.MediumBlue;
            lblS_Center.Location = new System.Drawing.Point(357, 43);
            lblS_Center.Name = "lblS_Center";
            lblS_Center.Size = new System.Drawing.Size(74, 12);
            lblS_Center.TabIndex = 26;
            lblS_Center.Text = "BeamCenter: ";
            // 
            // lblS_Tilts
            // 
            lblS_Tilts.AutoSize = true;
            lblS_Tilts.ForeColor = System.Drawing.Color.MediumBlue;
            lblS_Tilts.Location = new System.Drawing.Point(315, 28);
            lblS_Tilts.Name = "lblS_Tilts";
            lblS_Tilts.Size = new System.Drawing.Size(30, 12);
            lblS_Tilts.TabIndex = 25;
            lblS_Tilts.Text = "Tilts:";
            // 
            // lblAveDetcModel
            // 
            lblAveDetcModel.AutoSize = true;
            lblAveDetcModel.ForeColor = System.Drawing.Color.MediumBlue;
            lblAveDetcModel.Location = new System.Drawing.Point(370, 13);
            lblAveDetcModel.Name = "lblAveDetcModel";
            lblAveDetcModel.Size = new System.Drawing.Size(80, 12);
            lblAveDetcModel.TabIndex = 24;
            lblAveDetcModel.Text = "Detector Type:";
            // 
            // lblS_Distance
            // 
            lblS_Distance.AutoSize = true;
            lblS_Distance.ForeColor = System.Drawing.Color.MediumBlue;
            lblS_Distance.Location = new System.Drawing.Point(108, 43);
            lblS_Distance.Name = "lblS_Distance";
            lblS_Distance.Size = new System.Drawing.Size(89, 12);
            lblS_Distance.TabIndex = 23;
            lblS_Distance.Text = "Sa-det distance:";
            // 
            // lblS_WaveLength
            // 
            lblS_WaveLength.AutoSize = true;
            lblS_WaveLength.ForeColor = System.Drawing.Color.MediumBlue;
            lblS_WaveLength.Location = new System.Drawing.Point(80, 28);
            lblS_WaveLength.Name = "lblS_WaveLength";
            lblS_WaveLength.Size = new System.Drawing.Size(65, 12);
            lblS_WaveLength.TabIndex = 22;
            lblS_WaveLength.Text = "Wavelength:";
            // 
            // grpAveOutput
            // 
            grpAveOutput.Controls.Add(label17);
            grpAveOutput.Controls.Add(ckbStandard);
            grpAveOutput.Controls.Add(pnlAveOutput);
            grpAveOutput.Controls.Add(label1);
            grpAveOutput.Controls.Add(cmbAveOutCol);
            grpAveOutput.Controls.Add(grpAveStandard);
            grpAveOutput.Location = new System.Drawing.Point(7, 177);
            grpAveOutput.Name = "grpAveOutput";
            grpAveOutput.Size = new System.Drawing.Size(548, 210);
            grpAveOutput.TabIndex = 4;
            grpAveOutput.TabStop = false;
            grpAveOutput.Text = "Output";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 46);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(65, 12);
            label17.TabIndex = 12;
            label17.Text = "1st Column:";
            // 
            // ckbStandard
            // 
            ckbStandard.AutoSize = true;
            ckbStandard.BackColor = System.Drawing.Color.White;
            ckbStandard.Location = new System.Drawing.Point(353, 44);
            ckbStandard.Name = "ckbStandard";
            ckbStandard.Size = new System.Drawing.Size(74, 16);
            ckbStandard.TabIndex = 15;
            ckbStandard.Text = "Normalize";
            ckbStandard.UseVisualStyleBackColor = false;
            ckbStandard.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // pnlAveOutput
            // 
            pnlAveOutput.Controls.Add(btnAveOutBrowse);
            pnlAveOutput.Controls.Add(txtAveOutputPath);
            pnlAveOutput.Location = new System.Drawing.Point(72, 13);
            pnlAveOutput.Name = "pnlAveOutput";
            pnlAveOutput.Size = new System.Drawing.Size(470, 25);
            pnlAveOutput.TabIndex = 14;
            // 
            // btnAveOutBrowse
            // 
            btnAveOutBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAveOutBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAveOutBrowse.Image")));
            btnAveOutBrowse.Location = new System.Drawing.Point(432, 1);
            btnAveOutBrowse.Name = "btnAveOutBrowse";
            btnAveOutBrowse.Size = new System.Drawing.Size(35, 23);
            btnAveOutBrowse.TabIndex = 2;
            btnAveOutBrowse.UseVisualStyleBackColor = true;
            btnAveOutBrowse.Click += new System.EventHandler(btnAveOutBrowse_Click);
            // 
            // txtAveOutputPath
            // 
            txtAveOutputPath.Location = new System.Drawing.Point(3, 3);
            txtAveOutputPath.Name = "txtAveOutputPath";
            txtAveOutputPath.Size = new System.Drawing.Size(425, 19);
            txtAveOutputPath.TabIndex = 1;
            txtAveOutputPath.Enter += new System.EventHandler(control_Enter);
            txtAveOutputPath.Leave += new System.EventHandler(control_Leave);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 19);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(57, 12);
            label1.TabIndex = 13;
            label1.Text = "Data path:";
            // 
            // cmbAveOutCol
            // 
            cmbAveOutCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAveOutCol.FormattingEnabled = true;
            cmbAveOutCol.Location = new System.Drawing.Point(85, 42);
            cmbAveOutCol.Name = "cmbAveOutCol";
            cmbAveOutCol.Size = new System.Drawing.Size(156, 20);
            cmbAveOutCol.TabIndex = 11;
            // 
            // grpAveStandard
            // 
            grpAveStandard.Controls.Add(rdbStdFile);
            grpAveStandard.Controls.Add(rdbStdEnter);
            grpAveStandard.Controls.Add(grpStdFile);
            grpAveStandard.Controls.Add(pnlStdEnter);
            grpAveStandard.Location = new System.Drawing.Point(6, 67);
            grpAveStandard.Name = "grpAveStandard";
            grpAveStandard.Size = new System.Drawing.Size(535, 137);
            grpAveStandard.TabIndex = 2;
            grpAveStandard.TabStop = false;
            // 
            // rdbStdFile
            // 
            rdbStdFile.AutoSize = true;
            rdbStdFile.Location = new System.Drawing.Point(448, 18);
            rdbStdFile.Name = "rdbStdFile";
            rdbStdFile.Size = new System.Drawing.Size(65, 16);
            rdbStdFile.TabIndex = 9;
            rdbStdFile.TabStop = true;
            rdbStdFile.Text = "Use file:";
            rdbStdFile.UseVisualStyleBackColor = true;
            rdbStdFile.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // rdbStdEnter
            // 
            rdbStdEnter.AutoSize = true;
            rdbStdEnter.Location = new System.Drawing.Point(13, 19);
            rdbStdEnter.Name = "rdbStdEnter";
            rdbStdEnter.Size = new System.Drawing.Size(108, 16);
            rdbStdEnter.TabIndex = 8;
            rdbStdEnter.TabStop = true;
            rdbStdEnter.Text = "Use input factor:";
            rdbStdEnter.UseVisualStyleBackColor = true;
            rdbStdEnter.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // grpStdFile
            // 
            grpStdFile.Controls.Add(label36);
            grpStdFile.Controls.Add(cmbFacility);
            grpStdFile.Controls.Add(pnlAveStdFactor);
            grpStdFile.Controls.Add(pnlAveStdPath);
            grpStdFile.Location = new System.Drawing.Point(6, 41);
            grpStdFile.Name = "grpStdFile";
            grpStdFile.Size = new System.Drawing.Size(520, 90);
            grpStdFile.TabIndex = 7;
            grpStdFile.TabStop = false;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new System.Drawing.Point(7, 18);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(45, 12);
            label36.TabIndex = 74;
            label36.Text = "Facility:";
            // 
            // cmbFacility
            // 
            cmbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbFacility.FormattingEnabled = true;
            cmbFacility.Location = new System.Drawing.Point(66, 14);
            cmbFacility.Name = "cmbFacility";
            cmbFacility.Size = new System.Drawing.Size(120, 20);
            cmbFacility.TabIndex = 73;
            cmbFacility.SelectedIndexChanged += new System.EventHandler(cmbFacility_SelectedIndexChanged);
            // 
            // pnlAveStdFactor
            // 
            pnlAveStdFactor.Controls.Add(ntbAveAbsAverage);
            pnlAveStdFactor.Controls.Add(label66);
            pnlAveStdFactor.Controls.Add(cmbStdCol);
            pnlAveStdFactor.Controls.Add(label2);
            pnlAveStdFactor.Controls.Add(label30);
            pnlAveStdFactor.Controls.Add(ntbStandard);
            pnlAveStdFactor.Controls.Add(label15);
            pnlAveStdFactor.Location = new System.Drawing.Point(28, 33);
            pnlAveStdFactor.Name = "pnlAveStdFactor";
            pnlAveStdFactor.Size = new System.Drawing.Size(430, 25);
            pnlAveStdFactor.TabIndex = 71;
            // 
            // ntbAveAbsAverage
            // 
            ntbAveAbsAverage.DecimalPlaces = 7;
            ntbAveAbsAverage.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbAveAbsAverage.Location = new System.Drawing.Point(230, 3);
            ntbAveAbsAverage.Name = "ntbAveAbsAverage";
            ntbAveAbsAverage.Size = new System.Drawing.Size(75, 19);
            ntbAveAbsAverage.TabIndex = 73;
            ntbAveAbsAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbAveAbsAverage.Enter += new System.EventHandler(control_Enter);
            ntbAveAbsAverage.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label66
            // 
            label66.AutoSize = true;
            label66.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label66.Location = new System.Drawing.Point(215, 7);
            label66.Name = "label66";
            label66.Size = new System.Drawing.Size(11, 12);
            label66.TabIndex = 72;
            label66.Text = "-";
            // 
            // cmbStdCol
            // 
            cmbStdCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbStdCol.FormattingEnabled = true;
            cmbStdCol.Location = new System.Drawing.Point(130, 3);
            cmbStdCol.Name = "cmbStdCol";
            cmbStdCol.Size = new System.Drawing.Size(77, 20);
            cmbStdCol.TabIndex = 71;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label2.Location = new System.Drawing.Point(412, 7);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(9, 12);
            label2.TabIndex = 70;
            label2.Text = ")";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label30.Location = new System.Drawing.Point(309, 7);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(19, 12);
            label30.TabIndex = 67;
            label30.Text = ") x";
            // 
            // ntbStandard
            // 
            ntbStandard.DecimalPlaces = 7;
            ntbStandard.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbStandard.Location = new System.Drawing.Point(334, 3);
            ntbStandard.Name = "ntbStandard";
            ntbStandard.Size = new System.Drawing.Size(75, 19);
            ntbStandard.TabIndex = 2;
            ntbStandard.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbStandard.Enter += new System.EventHandler(control_Enter);
            ntbStandard.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label15.Location = new System.Drawing.Point(3, 7);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(127, 12);
            label15.TabIndex = 64;
            label15.Text = "I (export) = I (ORG) / ((";
            // 
            // pnlAveStdPath
            // 
            pnlAveStdPath.Controls.Add(btnAveStdBrowse);
            pnlAveStdPath.Controls.Add(txtAveStdFile);
            pnlAveStdPath.Location = new System.Drawing.Point(4, 59);
            pnlAveStdPath.Name = "pnlAveStdPath";
            pnlAveStdPath.Size = new System.Drawing.Size(508, 25);
            pnlAveStdPath.TabIndex = 70;
            // 
            // btnAveStdBrowse
            // 
            btnAveStdBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAveStdBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAveStdBrowse.Image")));
            btnAveStdBrowse.Location = new System.Drawing.Point(470, 1);
            btnAveStdBrowse.Name = "btnAveStdBrowse";
            btnAveStdBrowse.Size = new System.Drawing.Size(35, 23);
            btnAveStdBrowse.TabIndex = 2;
            btnAveStdBrowse.UseVisualStyleBackColor = true;
            btnAveStdBrowse.Click += new System.EventHandler(btnAveStdBrowse_Click);
            // 
            // txtAveStdFile
            // 
            txtAveStdFile.Location = new System.Drawing.Point(3, 3);
            txtAveStdFile.Name = "txtAveStdFile";
            txtAveStdFile.Size = new System.Drawing.Size(463, 19);
            txtAveStdFile.TabIndex = 1;
            txtAveStdFile.Enter += new System.EventHandler(control_Enter);
            txtAveStdFile.Leave += new System.EventHandler(txtAveStdFile_Leave);
            // 
            // pnlStdEnter
            // 
            pnlStdEnter.Controls.Add(label18);
            pnlStdEnter.Controls.Add(ntbStdEnter);
            pnlStdEnter.Location = new System.Drawing.Point(128, 16);
            pnlStdEnter.Name = "pnlStdEnter";
            pnlStdEnter.Size = new System.Drawing.Size(227, 25);
            pnlStdEnter.TabIndex = 6;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(5, 6);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(119, 12);
            label18.TabIndex = 8;
            label18.Text = "I (export) = I (ORG) / ";
            // 
            // ntbStdEnter
            // 
            ntbStdEnter.DecimalPlaces = 7;
            ntbStdEnter.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbStdEnter.Location = new System.Drawing.Point(125, 2);
            ntbStdEnter.Name = "ntbStdEnter";
            ntbStdEnter.Size = new System.Drawing.Size(85, 19);
            ntbStdEnter.TabIndex = 6;
            ntbStdEnter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbStdEnter.Enter += new System.EventHandler(control_Enter);
            ntbStdEnter.Leave += new System.EventHandler(ntb_Leave);
            // 
            // grpAveInput
            // 
            grpAveInput.Controls.Add(grpI_DataPath);
            grpAveInput.Location = new System.Drawing.Point(7, 69);
            grpAveInput.Name = "grpAveInput";
            grpAveInput.Size = new System.Drawing.Size(548, 105);
            grpAveInput.TabIndex = 3;
            grpAveInput.TabStop = false;
            grpAveInput.Text = "Input";
            // 
            // grpI_DataPath
            // 
            grpI_DataPath.Controls.Add(pnlAveMaskFile);
            grpI_DataPath.Controls.Add(ckbAveMask);
            grpI_DataPath.Controls.Add(pnlAveInput);
            grpI_DataPath.Location = new System.Drawing.Point(6, 13);
            grpI_DataPath.Name = "grpI_DataPath";
            grpI_DataPath.Size = new System.Drawing.Size(535, 88);
            grpI_DataPath.TabIndex = 1;
            grpI_DataPath.TabStop = false;
            grpI_DataPath.Text = "Data path";
            // 
            // pnlAveMaskFile
            // 
            pnlAveMaskFile.Controls.Add(btnAveMaskBrowse);
            pnlAveMaskFile.Controls.Add(txtAveMaskFile);
            pnlAveMaskFile.Location = new System.Drawing.Point(4, 58);
            pnlAveMaskFile.Name = "pnlAveMaskFile";
            pnlAveMaskFile.Size = new System.Drawing.Size(523, 25);
            pnlAveMaskFile.TabIndex = 3;
            // 
            // btnAveMaskBrowse
            // 
            btnAveMaskBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAveMaskBrowse.Image")));
            btnAveMaskBrowse.Location = new System.Drawing.Point(487, 1);
            btnAveMaskBrowse.Name = "btnAveMaskBrowse";
            btnAveMaskBrowse.Size = new System.Drawing.Size(35, 23);
            btnAveMaskBrowse.TabIndex = 2;
            btnAveMaskBrowse.UseVisualStyleBackColor = true;
            btnAveMaskBrowse.Click += new System.EventHandler(btnAveMaskBrowse_Click);
            // 
            // txtAveMaskFile
            // 
            txtAveMaskFile.BackColor = System.Drawing.SystemColors.Window;
            txtAveMaskFile.Location = new System.Drawing.Point(3, 3);
            txtAveMaskFile.Name = "txtAveMaskFile";
            txtAveMaskFile.Size = new System.Drawing.Size(480, 19);
            txtAveMaskFile.TabIndex = 1;
            txtAveMaskFile.TabStop = false;
            txtAveMaskFile.Enter += new System.EventHandler(control_Enter);
            txtAveMaskFile.Leave += new System.EventHandler(control_Leave);
            // 
            // ckbAveMask
            // 
            ckbAveMask.AutoSize = true;
            ckbAveMask.Location = new System.Drawing.Point(7, 43);
            ckbAveMask.Name = "ckbAveMask";
            ckbAveMask.Size = new System.Drawing.Size(101, 16);
            ckbAveMask.TabIndex = 2;
            ckbAveMask.Text = "Use Mask data";
            ckbAveMask.UseVisualStyleBackColor = true;
            ckbAveMask.CheckedChanged += new System.EventHandler(ckb_CheckedChanged);
            // 
            // pnlAveInput
            // 
            pnlAveInput.Controls.Add(btnAveInBrowse);
            pnlAveInput.Controls.Add(txtAveInputPath);
            pnlAveInput.Location = new System.Drawing.Point(4, 14);
            pnlAveInput.Name = "pnlAveInput";
            pnlAveInput.Size = new System.Drawing.Size(523, 25);
            pnlAveInput.TabIndex = 1;
            // 
            // btnAveInBrowse
            // 
            btnAveInBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAveInBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAveInBrowse.Image")));
            btnAveInBrowse.Location = new System.Drawing.Point(487, 1);
            btnAveInBrowse.Name = "btnAveInBrowse";
            btnAveInBrowse.Size = new System.Drawing.Size(35, 23);
            btnAveInBrowse.TabIndex = 2;
            btnAveInBrowse.UseVisualStyleBackColor = true;
            btnAveInBrowse.Click += new System.EventHandler(btnAveInBrowse_Click);
            // 
            // txtAveInputPath
            // 
            txtAveInputPath.Location = new System.Drawing.Point(3, 3);
            txtAveInputPath.Name = "txtAveInputPath";
            txtAveInputPath.Size = new System.Drawing.Size(480, 19);
            txtAveInputPath.TabIndex = 1;
            txtAveInputPath.Enter += new System.EventHandler(control_Enter);
            txtAveInputPath.Leave += new System.EventHandler(txtAveInputPath_Leave);
            // 
            // btnAveRun
            // 
            btnAveRun.Location = new System.Drawing.Point(480, 577);
            btnAveRun.Name = "btnAveRun";
            btnAveRun.Size = new System.Drawing.Size(75, 23);
            btnAveRun.TabIndex = 2;
            btnAveRun.Text = "Run";
            btnAveRun.UseVisualStyleBackColor = true;
            btnAveRun.Click += new System.EventHandler(btnAveRun_Click);
            // 
            // tbpM_4
            // 
            tbpM_4.Controls.Add(grpSubSub);
            tbpM_4.Controls.Add(grpSubAve);
            tbpM_4.Location = new System.Drawing.Point(4, 22);
            tbpM_4.Name = "tbpM_4";
            tbpM_4.Size = new System.Drawing.Size(1134, 605);
            tbpM_4.TabIndex = 3;
            tbpM_4.Text = "Subtraction";
            tbpM_4.UseVisualStyleBackColor = true;
            // 
            // grpSubSub
            // 
            grpSubSub.Controls.Add(label54);
            grpSubSub.Controls.Add(pnlSubSubOutput);
            grpSubSub.Controls.Add(ckbSubPsv);
            grpSubSub.Controls.Add(grpSubPsv);
            grpSubSub.Controls.Add(label50);
            grpSubSub.Controls.Add(grpSubBkArea);
            grpSubSub.Controls.Add(grpSubSmplArea);
            grpSubSub.Controls.Add(btnSubSubtract);
            grpSubSub.Location = new System.Drawing.Point(7, 230);
            grpSubSub.Name = "grpSubSub";
            grpSubSub.Size = new System.Drawing.Size(548, 370);
            grpSubSub.TabIndex = 1;
            grpSubSub.TabStop = false;
            grpSubSub.Text = "Subtraction";
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Location = new System.Drawing.Point(6, 19);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(41, 12);
            label54.TabIndex = 59;
            label54.Text = "Output:";
            // 
            // pnlSubSubOutput
            // 
            pnlSubSubOutput.Controls.Add(btnSubSubOutputBrowse);
            pnlSubSubOutput.Controls.Add(txtSubSubOutput);
            pnlSubSubOutput.Location = new System.Drawing.Point(50, 13);
            pnlSubSubOutput.Name = "pnlSubSubOutput";
            pnlSubSubOutput.Size = new System.Drawing.Size(495, 25);
            pnlSubSubOutput.TabIndex = 58;
            // 
            // btnSubSubOutputBrowse
            // 
            btnSubSubOutputBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnSubSubOutputBrowse.Image")));
            btnSubSubOutputBrowse.Location = new System.Drawing.Point(457, 1);
            btnSubSubOutputBrowse.Name = "btnSubSubOutputBrowse";
            btnSubSubOutputBrowse.Size = new System.Drawing.Size(35, 23);
            btnSubSubOutputBrowse.TabIndex = 2;
            btnSubSubOutputBrowse.UseVisualStyleBackColor = true;
            btnSubSubOutputBrowse.Click += new System.EventHandler(btnSubSubOutputBrowse_Click);
            // 
            // txtSubSubOutput
            // 
            txtSubSubOutput.BackColor = System.Drawing.SystemColors.Window;
            txtSubSubOutput.Location = new System.Drawing.Point(3, 3);
            txtSubSubOutput.Name = "txtSubSubOutput";
            txtSubSubOutput.Size = new System.Drawing.Size(450, 19);
            txtSubSubOutput.TabIndex = 1;
            txtSubSubOutput.TabStop = false;
            txtSubSubOutput.Enter += new System.EventHandler(control_Enter);
            txtSubSubOutput.Leave += new System.EventHandler(control_Leave);
            // 
            // ckbSubPsv
            // 
            ckbSubPsv.AutoSize = true;
            ckbSubPsv.BackColor = System.Drawing.Color.White;
            ckbSubPsv.Location = new System.Drawing.Point(467, 168);
            ckbSubPsv.Name = "ckbSubPsv";
            ckbSubPsv.Size = new System.Drawing.Size(70, 16);
            ckbSubPsv.TabIndex = 57;
            ckbSubPsv.Text = "Use PSV";
            ckbSubPsv.UseVisualStyleBackColor = false;
            ckbSubPsv.CheckedChanged += new System.EventHandler(ckbSubPsv_CheckedChanged);
            // 
            // grpSubPsv
            // 
            grpSubPsv.Controls.Add(btnSubCellFileClear);
            grpSubPsv.Controls.Add(btnSubCellFileBrowse);
            grpSubPsv.Controls.Add(dgSubCellFile);
            grpSubPsv.Controls.Add(label43);
            grpSubPsv.Controls.Add(ntbSubPsv);
            grpSubPsv.Location = new System.Drawing.Point(6, 43);
            grpSubPsv.Name = "grpSubPsv";
            grpSubPsv.Size = new System.Drawing.Size(534, 80);
            grpSubPsv.TabIndex = 56;
            grpSubPsv.TabStop = false;
            // 
            // btnSubCellFileClear
            // 
            btnSubCellFileClear.Location = new System.Drawing.Point(392, 38);
            btnSubCellFileClear.Name = "btnSubCellFileClear";
            btnSubCellFileClear.Size = new System.Drawing.Size(55, 23);
            btnSubCellFileClear.TabIndex = 58;
            btnSubCellFileClear.Text = "Clear";
            btnSubCellFileClear.UseVisualStyleBackColor = true;
            btnSubCellFileClear.Click += new System.EventHandler(btnSubCellFileClear_Click);
            // 
            // btnSubCellFileBrowse
            // 
            btnSubCellFileBrowse.Location = new System.Drawing.Point(392, 15);
            btnSubCellFileBrowse.Name = "btnSubCellFileBrowse";
            btnSubCellFileBrowse.Size = new System.Drawing.Size(55, 23);
            btnSubCellFileBrowse.TabIndex = 57;
            btnSubCellFileBrowse.Text = "Browse";
            btnSubCellFileBrowse.UseVisualStyleBackColor = true;
            btnSubCellFileBrowse.Click += new System.EventHandler(btnSubBkFileBrowse_Click);
            // 
            // dgSubCellFile
            // 
            dgSubCellFile.AllowDrop = true;
            dgSubCellFile.AllowUserToAddRows = false;
            dgSubCellFile.AllowUserToDeleteRows = false;
            dgSubCellFile.AllowUserToResizeRows = false;
            dgSubCellFile.BackgroundColor = System.Drawing.SystemColors.Window;
            dgSubCellFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgSubCellFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgSubCellFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgSubCellFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgSubCellFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { clCellId, clCellFile, clCellConc, clCellMulti });
            dgSubCellFile.GridColor = System.Drawing.SystemColors.Control;
            dgSubCellFile.Location = new System.Drawing.Point(7, 15);
            dgSubCellFile.MultiSelect = false;
            dgSubCellFile.Name = "dgSubCellFile";
            dgSubCellFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dgSubCellFile.RowHeadersVisible = false;
            dgSubCellFile.RowTemplate.Height = 21;
            dgSubCellFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            dgSubCellFile.Size = new System.Drawing.Size(379, 58);
            dgSubCellFile.TabIndex = 56;
            dgSubCellFile.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(dgFile_CellBeginEdit);
            dgSubCellFile.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dgFile_CellEndEdit);
            dgSubCellFile.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dgSubCellFile_CellFormatting);
            dgSubCellFile.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(dgSubCellFile_CellParsing);
            dgSubCellFile.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgSubCellFile_CellValueChanged);
            dgSubCellFile.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dgSubCellFile_EditingControlShowing);
            dgSubCellFile.DragDrop += new System.Windows.Forms.DragEventHandler(dgSubCellFile_DragDrop);
            dgSubCellFile.DragEnter += new System.Windows.Forms.DragEventHandler(dgSubCellFile_DragEnter);
            dgSubCellFile.Leave += new System.EventHandler(dg_Leave);
            dgSubCellFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(dgSubCellFile_PreviewKeyDown);
            // 
            // clCellId
            // 
            clCellId.HeaderText = "Id";
            clCellId.Name = "clCellId";
            clCellId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clCellId.Visible = false;
            // 
            // clCellFile
            // 
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            clCellFile.DefaultCellStyle = dataGridViewCellStyle2;
            clCellFile.HeaderText = "Cell file";
            clCellFile.Name = "clCellFile";
            clCellFile.ReadOnly = true;
            clCellFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clCellFile.Width = 255;
            // 
            // clCellConc
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = DEF_STR;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            clCellConc.DefaultCellStyle = dataGridViewCellStyle3;
            clCellConc.HeaderText = "Conc.";
            clCellConc.Name = "clCellConc";
            clCellConc.ReadOnly = true;
            clCellConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clCellConc.Width = 60;
            // 
            // clCellMulti
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N3";
            dataGridViewCellStyle4.NullValue = "0";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            clCellMulti.DefaultCellStyle = dataGridViewCellStyle4;
            clCellMulti.HeaderText = "Multi.";
            clCellMulti.Name = "clCellMulti";
            clCellMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clCellMulti.Width = 60;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Location = new System.Drawing.Point(452, 19);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(UCL_TOP, 12);
            label43.TabIndex = 55;
            label43.Text = "PSV:";
            // 
            // ntbSubPsv
            // 
            ntbSubPsv.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            ntbSubPsv.Location = new System.Drawing.Point(454, 34);
            ntbSubPsv.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            ntbSubPsv.Name = "ntbSubPsv";
            ntbSubPsv.Size = new System.Drawing.Size(75, 19);
            ntbSubPsv.TabIndex = 54;
            ntbSubPsv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ntbSubPsv.Value = new decimal(new int[] { 99999, 0, 0, 0 });
            ntbSubPsv.Enter += new System.EventHandler(control_Enter);
            ntbSubPsv.Leave += new System.EventHandler(ntb_Leave);
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label50.Location = new System.Drawing.Point(464, 133);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(304, 11);
            label50.TabIndex = 55;
            label50.Text = "* Please drag and drop the sample file (*.dat) to the listbox below.";
            label50.Visible = false;
            // 
            // grpSubBkArea
            // 
            grpSubBkArea.Controls.Add(btnSubBkFileClear);
            grpSubBkArea.Controls.Add(btnSubBkFileBrowse);
            grpSubBkArea.Controls.Add(dgSubBkFile);
            grpSubBkArea.Location = new System.Drawing.Point(6, 127);
            grpSubBkArea.Name = "grpSubBkArea";
            grpSubBkArea.Size = new System.Drawing.Size(455, 81);
            grpSubBkArea.TabIndex = 54;
            grpSubBkArea.TabStop = false;
            grpSubBkArea.Text = "Background file";
            // 
            // btnSubBkFileClear
            // 
            btnSubBkFileClear.Location = new System.Drawing.Point(392, 38);
            btnSubBkFileClear.Name = "btnSubBkFileClear";
            btnSubBkFileClear.Size = new System.Drawing.Size(55, 23);
            btnSubBkFileClear.TabIndex = 7;
            btnSubBkFileClear.Text = "Clear";
            btnSubBkFileClear.UseVisualStyleBackColor = true;
            btnSubBkFileClear.Click += new System.EventHandler(btnSubBkFileClear_Click);
            // 
            // btnSubBkFileBrowse
            // 
            btnSubBkFileBrowse.Location = new System.Drawing.Point(392, 15);
            btnSubBkFileBrowse.Name = "btnSubBkFileBrowse";
            btnSubBkFileBrowse.Size = new System.Drawing.Size(55, 23);
            btnSubBkFileBrowse.TabIndex = 3;
            btnSubBkFileBrowse.Text = "Browse";
            btnSubBkFileBrowse.UseVisualStyleBackColor = true;
            btnSubBkFileBrowse.Click += new System.EventHandler(btnSubBkFileBrowse_Click);
            // 
            // dgSubBkFile
            // 
            dgSubBkFile.AllowDrop = true;
            dgSubBkFile.AllowUserToAddRows = false;
            dgSubBkFile.AllowUserToDeleteRows = false;
            dgSubBkFile.AllowUserToResizeRows = false;
            dgSubBkFile.BackgroundColor = System.Drawing.SystemColors.Window;
            dgSubBkFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgSubBkFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgSubBkFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            dgSubBkFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgSubBkFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { clBkId, clBkFile, clBkConc, clBkMulti });
            dgSubBkFile.GridColor = System.Drawing.SystemColors.Control;
            dgSubBkFile.Location = new System.Drawing.Point(7, 15);
            dgSubBkFile.MultiSelect = false;
            dgSubBkFile.Name = "dgSubBkFile";
            dgSubBkFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dgSubBkFile.RowHeadersVisible = false;
            dgSubBkFile.RowTemplate.Height = 21;
            dgSubBkFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            dgSubBkFile.Size = new System.Drawing.Size(379, 58);
            dgSubBkFile.TabIndex = 0;
            dgSubBkFile.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(dgFile_CellBeginEdit);
            dgSubBkFile.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dgFile_CellEndEdit);
            dgSubBkFile.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dgSubBkFile_CellFormatting);
            dgSubBkFile.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(dgSubBkFile_CellParsing);
            dgSubBkFile.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgSubBkFile_CellValueChanged);
            dgSubBkFile.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dgFile_EditingControlShowing);
            dgSubBkFile.DragDrop += new System.Windows.Forms.DragEventHandler(dgSubBkFile_DragDrop);
            dgSubBkFile.DragEnter += new System.Windows.Forms.DragEventHandler(dgSubBkFile_DragEnter);
            dgSubBkFile.Leave += new System.EventHandler(dg_Leave);
            dgSubBkFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(dgSubBkFile_PreviewKeyDown);
            // 
            // clBkId
            // 
            clBkId.HeaderText = "Id";
            clBkId.Name = "clBkId";
            clBkId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clBkId.Visible = false;
            // 
            // clBkFile
            // 
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            clBkFile.DefaultCellStyle = dataGridViewCellStyle6;
            clBkFile.HeaderText = "Background file";
            clBkFile.Name = "clBkFile";
            clBkFile.ReadOnly = true;
            clBkFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clBkFile.Width = 255;
            // 
            // clBkConc
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.NullValue = DEF_STR;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            clBkConc.DefaultCellStyle = dataGridViewCellStyle7;
            clBkConc.HeaderText = "Conc.";
            clBkConc.Name = "clBkConc";
            clBkConc.ReadOnly = true;
            clBkConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clBkConc.Width = 60;
            // 
            // clBkMulti
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N3";
            dataGridViewCellStyle8.NullValue = "0";
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            clBkMulti.DefaultCellStyle = dataGridViewCellStyle8;
            clBkMulti.HeaderText = "Multi.";
            clBkMulti.Name = "clBkMulti";
            clBkMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clBkMulti.Width = 60;
            // 
            // grpSubSmplArea
            // 
            grpSubSmplArea.Controls.Add(btnSubSmplBrowse);
            grpSubSmplArea.Controls.Add(btnSubSmplAdd);
            grpSubSmplArea.Controls.Add(dgSmplFile);
            grpSubSmplArea.Controls.Add(btnSubSmplClear);
            grpSubSmplArea.Controls.Add(btnSubSmplDel);
            grpSubSmplArea.Location = new System.Drawing.Point(6, 211);
            grpSubSmplArea.Name = "grpSubSmplArea";
            grpSubSmplArea.Size = new System.Drawing.Size(455, 150);
            grpSubSmplArea.TabIndex = 3;
            grpSubSmplArea.TabStop = false;
            grpSubSmplArea.Text = "Sample file";
            // 
            // btnSubSmplBrowse
            // 
            btnSubSmplBrowse.Location = new System.Drawing.Point(392, 15);
            btnSubSmplBrowse.Name = "btnSubSmplBrowse";
            btnSubSmplBrowse.Size = new System.Drawing.Size(55, 23);
            btnSubSmplBrowse.TabIndex = 10;
            btnSubSmplBrowse.Text = "Browse";
            btnSubSmplBrowse.UseVisualStyleBackColor = true;
            btnSubSmplBrowse.Click += new System.EventHandler(btnSubSmplBrowse_Click);
            // 
            // btnSubSmplAdd
            // 
            btnSubSmplAdd.Enabled = false;
            btnSubSmplAdd.Location = new System.Drawing.Point(392, 119);
            btnSubSmplAdd.Name = "btnSubSmplAdd";
            btnSubSmplAdd.Size = new System.Drawing.Size(55, 23);
            btnSubSmplAdd.TabIndex = 9;
            btnSubSmplAdd.TabStop = false;
            btnSubSmplAdd.Text = "Add";
            btnSubSmplAdd.UseVisualStyleBackColor = true;
            btnSubSmplAdd.Visible = false;
            // 
            // dgSmplFile
            // 
            dgSmplFile.AllowDrop = true;
            dgSmplFile.AllowUserToAddRows = false;
            dgSmplFile.AllowUserToDeleteRows = false;
            dgSmplFile.AllowUserToResizeRows = false;
            dgSmplFile.BackgroundColor = System.Drawing.SystemColors.Window;
            dgSmplFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgSmplFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgSmplFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dgSmplFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgSmplFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { clId, clFile, clConc, clMulti });
            dgSmplFile.GridColor = System.Drawing.SystemColors.Control;
            dgSmplFile.Location = new System.Drawing.Point(7, 15);
            dgSmplFile.MultiSelect = false;
            dgSmplFile.Name = "dgSmplFile";
            dgSmplFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dgSmplFile.RowHeadersVisible = false;
            dgSmplFile.RowTemplate.Height = 21;
            dgSmplFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgSmplFile.Size = new System.Drawing.Size(379, 127);
            dgSmplFile.TabIndex = 8;
            dgSmplFile.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(dgFile_CellBeginEdit);
            dgSmplFile.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(dgFile_CellEndEdit);
            dgSmplFile.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dgSmplFile_CellFormatting);
            dgSmplFile.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(dgSmplFile_CellParsing);
            dgSmplFile.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dgFile_EditingControlShowing);
            dgSmplFile.DragDrop += new System.Windows.Forms.DragEventHandler(dgSmplFile_DragDrop);
            dgSmplFile.DragEnter += new System.Windows.Forms.DragEventHandler(dgSmplFile_DragEnter);
            dgSmplFile.Leave += new System.EventHandler(dgSmplFile_Leave);
            dgSmplFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(dgSmplFile_PreviewKeyDown);
            // 
            // clId
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            clId.DefaultCellStyle = dataGridViewCellStyle10;
            clId.HeaderText = "No";
            clId.Name = "clId";
            clId.ReadOnly = true;
            clId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clId.Visible = false;
            clId.Width = 30;
            // 
            // clFile
            // 
            clFile.HeaderText = "Sample file";
            clFile.Name = "clFile";
            clFile.ReadOnly = true;
            clFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clFile.Width = 238;
            // 
            // clConc
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N3";
            dataGridViewCellStyle11.NullValue = "0";
            clConc.DefaultCellStyle = dataGridViewCellStyle11;
            clConc.HeaderText = "Conc.";
            clConc.Name = "clConc";
            clConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clConc.Width = 60;
            // 
            // clMulti
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "N3";
            dataGridViewCellStyle12.NullValue = "0";
            clMulti.DefaultCellStyle = dataGridViewCellStyle12;
            clMulti.HeaderText = "Multi.";
            clMulti.Name = "clMulti";
            clMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            clMulti.Width = 60;
            // 
            // btnSubSmplClear
            // 
            btnSubSmplClear.Location = new System.Drawing.Point(392, 38);
            btnSubSmplClear.Name = "btnSubSmplClear";
            btnSubSmplClear.Size = new System.Drawing.Size(55, 23);
            btnSubSmplClear.TabIndex = 6;
            btnSubSmplClear.Text = "Clear";
            btnSubSmplClear.UseVisualStyleBackColor = true;
            btnSubSmplClear.Click += new System.EventHandler(btnSubSmplClear_Click);
            // 
            // btnSubSmplDel
            // 
            btnSubSmplDel.Location = new System.Drawing.Point(392, 61);
            btnSubSmplDel.Name = "btnSubSmplDel";
            btnSubSmplDel.Size = new System.Drawing.Size(55, 23);
            btnSubSmplDel.TabIndex = 3;
            btnSubSmplDel.Text = "Delete";
            btnSubSmplDel.UseVisualStyleBackColor = true;
            btnSubSmplDel.Click += new System.EventHandler(btnSubSmplDel_Click);
            // 
            // btnSubSubtract
            // 
            btnSubSubtract.Location = new System.Drawing.Point(467, 338);
            btnSubSubtract.Name = "btnSubSubtract";
            btnSubSubtract.Size = new System.Drawing.Size(75, 23);
            btnSubSubtract.TabIndex = 4;
            btnSubSubtract.Text = "Subtract";
            btnSubSubtract.UseVisualStyleBackColor = true;
            btnSubSubtract.Click += new System.EventHandler(btnSubSubtract_Click);
            // 
            // grpSubAve
            // 
            grpSubAve.Controls.Add(label52);
            grpSubAve.Controls.Add(pnlSubAveInput);
            grpSubAve.Controls.Add(pnlSubAveOutput);
            grpSubAve.Controls.Add(label53);
            grpSubAve.Controls.Add(btnSubAverage);
            grpSubAve.Controls.Add(grpSubAveArea);
            grpSubAve.Location = new System.Drawing.Point(7, 5);
            grpSubAve.Name = "grpSubAve";
            grpSubAve.Size = new System.Drawing.Size(548, 222);
            grpSubAve.TabIndex = 0;
            grpSubAve.TabStop = false;
            grpSubAve.Text = "dat Data Average";
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Location = new System.Drawing.Point(6, 47);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(41, 12);
            label52.TabIndex = 54;
            label52.Text = "Output:";
            // 
            // pnlSubAveInput
            // 
            pnlSubAveInput.Controls.Add(btnSubAveInputBrowse);
            pnlSubAveInput.Controls.Add(txtSubAveInput);
            pnlSubAveInput.Location = new System.Drawing.Point(50, 13);
            pnlSubAveInput.Name = "pnlSubAveInput";
            pnlSubAveInput.Size = new System.Drawing.Size(495, 25);
            pnlSubAveInput.TabIndex = 51;
            // 
            // btnSubAveInputBrowse
            // 
            btnSubAveInputBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnSubAveInputBrowse.Image")));
            btnSubAveInputBrowse.Location = new System.Drawing.Point(457, 1);
            btnSubAveInputBrowse.Name = "btnSubAveInputBrowse";
            btnSubAveInputBrowse.Size = new System.Drawing.Size(35, 23);
            btnSubAveInputBrowse.TabIndex = 2;
            btnSubAveInputBrowse.UseVisualStyleBackColor = true;
            btnSubAveInputBrowse.Click += new System.EventHandler(btnSubAveInputBrowse_Click);
            // 
            // txtSubAveInput
            // 
            txtSubAveInput.BackColor = System.Drawing.SystemColors.Window;
            txtSubAveInput.Location = new System.Drawing.Point(3, 3);
            txtSubAveInput.Name = "txtSubAveInput";
            txtSubAveInput.Size = new System.Drawing.Size(450, 19);
            txtSubAveInput.TabIndex = 1;
            txtSubAveInput.TabStop = false;
            txtSubAveInput.Enter += new System.EventHandler(control_Enter);
            txtSubAveInput.Leave += new System.EventHandler(control_Leave);
            // 
            // pnlSubAveOutput
            // 
            pnlSubAveOutput.Controls.Add(btnSubAveOutputBrowse);
            pnlSubAveOutput.Controls.Add(txtSubAveOutput);
            pnlSubAveOutput.Location = new System.Drawing.Point(50, 41);
            pnlSubAveOutput.Name = "pnlSubAveOutput";
            pnlSubAveOutput.Size = new System.Drawing.Size(495, 25);
            pnlSubAveOutput.TabIndex = 52;
            // 
            // btnSubAveOutputBrowse
            // 
            btnSubAveOutputBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnSubAveOutputBrowse.Image")));
            btnSubAveOutputBrowse.Location = new System.Drawing.Point(457, 1);
            btnSubAveOutputBrowse.Name = "btnSubAveOutputBrowse";
            btnSubAveOutputBrowse.Size = new System.Drawing.Size(35, 23);
            btnSubAveOutputBrowse.TabIndex = 2;
            btnSubAveOutputBrowse.UseVisualStyleBackColor = true;
            btnSubAveOutputBrowse.Click += new System.EventHandler(btnSubAveOutputBrowse_Click);
            // 
            // txtSubAveOutput
            // 
            txtSubAveOutput.BackColor = System.Drawing.SystemColors.Window;
            txtSubAveOutput.Location = new System.Drawing.Point(3, 3);
            txtSubAveOutput.Name = "txtSubAveOutput";
            txtSubAveOutput.Size = new System.Drawing.Size(450, 19);
            txtSubAveOutput.TabIndex = 1;
            txtSubAveOutput.TabStop = false;
            txtSubAveOutput.Enter += new System.EventHandler(control_Enter);
            txtSubAveOutput.Leave += new System.EventHandler(control_Leave);
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Location = new System.Drawing.Point(6, 19);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(32, 12);
            label53.TabIndex = 53;
            label53.Text = "Input:";
            // 
            // btnSubAverage
            // 
            btnSubAverage.Location = new System.Drawing.Point(467, 191);
            btnSubAverage.Name = "btnSubAverage";
            btnSubAverage.Size = new System.Drawing.Size(75, 23);
            btnSubAverage.TabIndex = 5;
            btnSubAverage.Text = "Average";
            btnSubAverage.UseVisualStyleBackColor = true;
            btnSubAverage.Click += new System.EventHandler(btnSubAverage_Click);
            // 
            // grpSubAveArea
            // 
            grpSubAveArea.Controls.Add(btnSubAveDel);
            grpSubAveArea.Controls.Add(lstSubAveItem);
            grpSubAveArea.Controls.Add(lblSubAveFileNum);
            grpSubAveArea.Controls.Add(btnSubAveAdd);
            grpSubAveArea.Controls.Add(btnSubAveClear);
            grpSubAveArea.Controls.Add(lstvSubAveList);
            grpSubAveArea.Location = new System.Drawing.Point(6, 64);
            grpSubAveArea.Name = "grpSubAveArea";
            grpSubAveArea.Size = new System.Drawing.Size(455, 150);
            grpSubAveArea.TabIndex = 4;
            grpSubAveArea.TabStop = false;
            // 
            // btnSubAveDel
            // 
            btnSubAveDel.Location = new System.Drawing.Point(392, 37);
            btnSubAveDel.Name = "btnSubAveDel";
            btnSubAveDel.Size = new System.Drawing.Size(55, 23);
            btnSubAveDel.TabIndex = 10;
            btnSubAveDel.Text = "Delete";
            btnSubAveDel.UseVisualStyleBackColor = true;
            btnSubAveDel.Click += new System.EventHandler(btnSubAveDel_Click);
            // 
            // lstSubAveItem
            // 
            lstSubAveItem.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lstSubAveItem.FormattingEnabled = true;
            lstSubAveItem.HorizontalScrollbar = true;
            lstSubAveItem.Location = new System.Drawing.Point(7, 74);
            lstSubAveItem.Name = "lstSubAveItem";
            lstSubAveItem.SelectionMode = System.Windows.Forms.SelectionMode.None;
            lstSubAveItem.Size = new System.Drawing.Size(356, 69);
            lstSubAveItem.TabIndex = 9;
            lstSubAveItem.TabStop = false;
            // 
            // lblSubAveFileNum
            // 
            lblSubAveFileNum.AutoSize = true;
            lblSubAveFileNum.Location = new System.Drawing.Point(371, 77);
            lblSubAveFileNum.Name = "lblSubAveFileNum";
            lblSubAveFileNum.Size = new System.Drawing.Size(41, 12);
            lblSubAveFileNum.TabIndex = 8;
            lblSubAveFileNum.Text = "label48";
            // 
            // btnSubAveAdd
            // 
            btnSubAveAdd.Location = new System.Drawing.Point(392, 121);
            btnSubAveAdd.Name = "btnSubAveAdd";
            btnSubAveAdd.Size = new System.Drawing.Size(55, 23);
            btnSubAveAdd.TabIndex = 7;
            btnSubAveAdd.Text = "Add";
            btnSubAveAdd.UseVisualStyleBackColor = true;
            btnSubAveAdd.Click += new System.EventHandler(btnSubAveAdd_Click);
            // 
            // btnSubAveClear
            // 
            btnSubAveClear.Location = new System.Drawing.Point(392, 14);
            btnSubAveClear.Name = "btnSubAveClear";
            btnSubAveClear.Size = new System.Drawing.Size(55, 23);
            btnSubAveClear.TabIndex = 6;
            btnSubAveClear.Text = "Clear";
            btnSubAveClear.UseVisualStyleBackColor = true;
            btnSubAveClear.Click += new System.EventHandler(btnSubAveClear_Click);
            // 
            // lstvSubAveList
            // 
            lstvSubAveList.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lstvSubAveList.FullRowSelect = true;
            lstvSubAveList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lstvSubAveList.HideSelection = false;
            lstvSubAveList.Items.AddRange(new System.Windows.Forms.ListViewItem[] { listViewItem1, listViewItem2, listViewItem3, listViewItem4, listViewItem5 });
            lstvSubAveList.Location = new System.Drawing.Point(7, 14);
            lstvSubAveList.MultiSelect = false;
            lstvSubAveList.Name = "lstvSubAveList";
            lstvSubAveList.Size = new System.Drawing.Size(379, 56);
            lstvSubAveList.TabIndex = 4;
            lstvSubAveList.UseCompatibleStateImageBehavior = false;
            lstvSubAveList.View = System.Windows.Forms.View.Details;
            lstvSubAveList.SelectedIndexChanged += new System.EventHandler(lstvSubAveList_SelectedIndexChanged);
            lstvSubAveList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(lstvSubAveList_MouseDoubleClick);
            lstvSubAveList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(lstvSubAveList_PreviewKeyDown);
            // 
            // tbpM_5
            // 
            tbpM_5.Controls.Add(grpAnalysis);
            tbpM_5.Controls.Add(btnAnaKratky);
            tbpM_5.Controls.Add(btnAnaGuinier);
            tbpM_5.Controls.Add(btnAnaLnY);
            tbpM_5.Location = new System.Drawing.Point(4, 22);
            tbpM_5.Name = "tbpM_5";
            tbpM_5.Size = new System.Drawing.Size(1134, 605);
            tbpM_5.TabIndex = 4;
            tbpM_5.Text = "Analysis";
            tbpM_5.UseVisualStyleBackColor = true;
            // 
            // grpAnalysis
            // 
            grpAnalysis.Controls.Add(lblAnaNotice);
            grpAnalysis.Controls.Add(label28);
            grpAnalysis.Controls.Add(btnAnaListBrowse);
            grpAnalysis.Controls.Add(lblAnaListNum);
            grpAnalysis.Controls.Add(btnAnaLnDelete);
            grpAnalysis.Controls.Add(btnAnaListClear);
            grpAnalysis.Controls.Add(lstAnaList);
            grpAnalysis.Location = new System.Drawing.Point(7, 5);
            grpAnalysis.Name = "grpAnalysis";
            grpAnalysis.Size = new System.Drawing.Size(548, 531);
            grpAnalysis.TabIndex = 55;
            grpAnalysis.TabStop = false;
            grpAnalysis.Text = "Analysis";
            // 
            // lblAnaNotice
            // 
            lblAnaNotice.AutoSize = true;
            lblAnaNotice.Location = new System.Drawing.Point(10, 35);
            lblAnaNotice.Name = "lblAnaNotice";
            lblAnaNotice.Size = new System.Drawing.Size(41, 12);
            lblAnaNotice.TabIndex = 7;
            lblAnaNotice.Text = "label35";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(10, 18);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(352, 12);
            label28.TabIndex = 6;
            label28.Text = "* Please drag and drop the analysis file (*.dat) to the listbox below.";
            // 
            // btnAnaListBrowse
            // 
            btnAnaListBrowse.Location = new System.Drawing.Point(482, 52);
            btnAnaListBrowse.Name = "btnAnaListBrowse";
            btnAnaListBrowse.Size = new System.Drawing.Size(55, 23);
            btnAnaListBrowse.TabIndex = 5;
            btnAnaListBrowse.Text = "Browse";
            btnAnaListBrowse.UseVisualStyleBackColor = true;
            btnAnaListBrowse.Click += new System.EventHandler(btnAnaListBrowse_Click);
            // 
            // lblAnaListNum
            // 
            lblAnaListNum.AutoSize = true;
            lblAnaListNum.Location = new System.Drawing.Point(432, 501);
            lblAnaListNum.Name = "lblAnaListNum";
            lblAnaListNum.Size = new System.Drawing.Size(41, 12);
            lblAnaListNum.TabIndex = 4;
            lblAnaListNum.Text = "label49";
            // 
            // btnAnaLnDelete
            // 
            btnAnaLnDelete.Location = new System.Drawing.Point(482, 98);
            btnAnaLnDelete.Name = "btnAnaLnDelete";
            btnAnaLnDelete.Size = new System.Drawing.Size(55, 23);
            btnAnaLnDelete.TabIndex = 2;
            btnAnaLnDelete.Text = "Delete";
            btnAnaLnDelete.UseVisualStyleBackColor = true;
            btnAnaLnDelete.Click += new System.EventHandler(btnAnaLnDelete_Click);
            // 
            // btnAnaListClear
            // 
            btnAnaListClear.Location = new System.Drawing.Point(482, 75);
            btnAnaListClear.Name = "btnAnaListClear";
            btnAnaListClear.Size = new System.Drawing.Size(55, 23);
            btnAnaListClear.TabIndex = 1;
            btnAnaListClear.Text = "Clear";
            btnAnaListClear.UseVisualStyleBackColor = true;
            btnAnaListClear.Click += new System.EventHandler(btnAnaListClear_Click);
            // 
            // lstAnaList
            // 
            lstAnaList.AllowDrop = true;
            lstAnaList.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lstAnaList.FormattingEnabled = true;
            lstAnaList.Location = new System.Drawing.Point(11, 52);
            lstAnaList.Name = "lstAnaList";
            lstAnaList.Size = new System.Drawing.Size(465, 446);
            lstAnaList.TabIndex = 0;
            lstAnaList.DragDrop += new System.Windows.Forms.DragEventHandler(lstAnaList_DragDrop);
            lstAnaList.DragEnter += new System.Windows.Forms.DragEventHandler(lstAnaList_DragEnter);
            lstAnaList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(lstAnaList_PreviewKeyDown);
            // 
            // btnAnaKratky
            // 
            btnAnaKratky.Location = new System.Drawing.Point(163, 556);
            btnAnaKratky.Name = "btnAnaKratky";
            btnAnaKratky.Size = new System.Drawing.Size(75, 23);
            btnAnaKratky.TabIndex = 54;
            btnAnaKratky.Text = "Kratky";
            btnAnaKratky.UseVisualStyleBackColor = true;
            btnAnaKratky.Click += new System.EventHandler(btnAnaKratky_Click);
            // 
            // btnAnaGuinier
            // 
            btnAnaGuinier.Location = new System.Drawing.Point(88, 556);
            btnAnaGuinier.Name = "btnAnaGuinier";
            btnAnaGuinier.Size = new System.Drawing.Size(75, 23);
            btnAnaGuinier.TabIndex = 53;
            btnAnaGuinier.Text = "Guinier";
            btnAnaGuinier.UseVisualStyleBackColor = true;
            btnAnaGuinier.Click += new System.EventHandler(btnAnaGuinier_Click);
            // 
            // btnAnaLnY
            // 
            btnAnaLnY.Location = new System.Drawing.Point(13, 556);
            btnAnaLnY.Name = "btnAnaLnY";
            btnAnaLnY.Size = new System.Drawing.Size(75, 23);
            btnAnaLnY.TabIndex = 52;
            btnAnaLnY.Text = "LogY";
            btnAnaLnY.UseVisualStyleBackColor = true;
            btnAnaLnY.Click += new System.EventHandler(btnAnaLnY_Click);
            // 
            // tbpM_7
            // 
            tbpM_7.Controls.Add(grpAbsCalibration);
            tbpM_7.Controls.Add(grpAbsBase);
            tbpM_7.Location = new System.Drawing.Point(4, 22);
            tbpM_7.Name = "tbpM_7";
            tbpM_7.Size = new System.Drawing.Size(1134, 605);
            tbpM_7.TabIndex = 6;
            tbpM_7.Text = "ABS";
            tbpM_7.UseVisualStyleBackColor = true;
            // 
            // grpAbsCalibration
            // 
            grpAbsCalibration.Controls.Add(label29);
            grpAbsCalibration.Controls.Add(lblAbsOutputFile);
            grpAbsCalibration.Controls.Add(lblAbsOutputHeader);
            grpAbsCalibration.Controls.Add(label64);
            grpAbsCalibration.Controls.Add(label39);
            grpAbsCalibration.Controls.Add(pnlAbsCalWater);
            grpAbsCalibration.Controls.Add(pnlAbsCalCell);
            grpAbsCalibration.Controls.Add(btnAbsCalRun);
            grpAbsCalibration.Location = new System.Drawing.Point(6, 408);
            grpAbsCalibration.Name = "grpAbsCalibration";
            grpAbsCalibration.Size = new System.Drawing.Size(784, 184);
            grpAbsCalibration.TabIndex = 1;
            grpAbsCalibration.TabStop = false;
            grpAbsCalibration.Text = "ABS Calibration";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label29.Location = new System.Drawing.Point(23, 22);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(433, 15);
            label29.TabIndex = 22;
            label29.Text = "I(export) = I_water / ((d - a) / (b - a)) - I_cell / ((c - a) / (b - a))";
            // 
            // lblAbsOutputFile
            // 
            lblAbsOutputFile.AutoSize = true;
            lblAbsOutputFile.ForeColor = System.Drawing.Color.MediumBlue;
            lblAbsOutputFile.Location = new System.Drawing.Point(57, 140);
            lblAbsOutputFile.Name = "lblAbsOutputFile";
            lblAbsOutputFile.Size = new System.Drawing.Size(90, 12);
            lblAbsOutputFile.TabIndex = 15;
            lblAbsOutputFile.Text = "lblAbsOutputFile";
            // 
            // lblAbsOutputHeader
            // 
            lblAbsOutputHeader.AutoSize = true;
            lblAbsOutputHeader.Location = new System.Drawing.Point(10, 140);
            lblAbsOutputHeader.Name = "lblAbsOutputHeader";
            lblAbsOutputHeader.Size = new System.Drawing.Size(41, 12);
            lblAbsOutputHeader.TabIndex = 14;
            lblAbsOutputHeader.Text = "Output:";
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Location = new System.Drawing.Point(4, 98);
            label64.Name = "label64";
            label64.Size = new System.Drawing.Size(80, 12);
            label64.TabIndex = 13;
            label64.Text = "Water file[dat]:";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new System.Drawing.Point(4, 53);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(71, 12);
            label39.TabIndex = 12;
            label39.Text = "Cell file[dat]:";
            // 
            // pnlAbsCalWater
            // 
            pnlAbsCalWater.Controls.Add(btnAbsCalWaterBrowse);
            pnlAbsCalWater.Controls.Add(txtAbsCalWater);
            pnlAbsCalWater.Location = new System.Drawing.Point(6, 112);
            pnlAbsCalWater.Name = "pnlAbsCalWater";
            pnlAbsCalWater.Size = new System.Drawing.Size(523, 25);
            pnlAbsCalWater.TabIndex = 10;
            // 
            // btnAbsCalWaterBrowse
            // 
            btnAbsCalWaterBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAbsCalWaterBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAbsCalWaterBrowse.Image")));
            btnAbsCalWaterBrowse.Location = new System.Drawing.Point(487, 1);
            btnAbsCalWaterBrowse.Name = "btnAbsCalWaterBrowse";
            btnAbsCalWaterBrowse.Size = new System.Drawing.Size(35, 23);
            btnAbsCalWaterBrowse.TabIndex = 2;
            btnAbsCalWaterBrowse.UseVisualStyleBackColor = true;
            btnAbsCalWaterBrowse.Click += new System.EventHandler(btnAbsCalBrowse_Click);
            // 
            // txtAbsCalWater
            // 
            txtAbsCalWater.Location = new System.Drawing.Point(3, 3);
            txtAbsCalWater.Name = "txtAbsCalWater";
            txtAbsCalWater.Size = new System.Drawing.Size(480, 19);
            txtAbsCalWater.TabIndex = 1;
            txtAbsCalWater.Enter += new System.EventHandler(control_Enter);
            txtAbsCalWater.Leave += new System.EventHandler(control_Leave);
            // 
            // pnlAbsCalCell
            // 
            pnlAbsCalCell.Controls.Add(btnAbsCalCellBrowse);
            pnlAbsCalCell.Controls.Add(txtAbsCalCell);
            pnlAbsCalCell.Location = new System.Drawing.Point(6, 67);
            pnlAbsCalCell.Name = "pnlAbsCalCell";
            pnlAbsCalCell.Size = new System.Drawing.Size(523, 25);
            pnlAbsCalCell.TabIndex = 9;
            // 
            // btnAbsCalCellBrowse
            // 
            btnAbsCalCellBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAbsCalCellBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAbsCalCellBrowse.Image")));
            btnAbsCalCellBrowse.Location = new System.Drawing.Point(487, 1);
            btnAbsCalCellBrowse.Name = "btnAbsCalCellBrowse";
            btnAbsCalCellBrowse.Size = new System.Drawing.Size(35, 23);
            btnAbsCalCellBrowse.TabIndex = 2;
            btnAbsCalCellBrowse.UseVisualStyleBackColor = true;
            btnAbsCalCellBrowse.Click += new System.EventHandler(btnAbsCalBrowse_Click);
            // 
            // txtAbsCalCell
            // 
            txtAbsCalCell.Location = new System.Drawing.Point(3, 3);
            txtAbsCalCell.Name = "txtAbsCalCell";
            txtAbsCalCell.Size = new System.Drawing.Size(480, 19);
            txtAbsCalCell.TabIndex = 1;
            txtAbsCalCell.Enter += new System.EventHandler(control_Enter);
            txtAbsCalCell.Leave += new System.EventHandler(control_Leave);
            // 
            // btnAbsCalRun
            // 
            btnAbsCalRun.Location = new System.Drawing.Point(462, 151);
            btnAbsCalRun.Name = "btnAbsCalRun";
            btnAbsCalRun.Size = new System.Drawing.Size(75, 23);
            btnAbsCalRun.TabIndex = 1;
            btnAbsCalRun.Text = "Run";
            btnAbsCalRun.UseVisualStyleBackColor = true;
            btnAbsCalRun.Click += new System.EventHandler(btnAbsCalRun_Click);
            // 
            // grpAbsBase
            // 
            grpAbsBase.Controls.Add(btnAbsAveDelete);
            grpAbsBase.Controls.Add(btnAbsAveClear);
            grpAbsBase.Controls.Add(btnAbsAveRun);
            grpAbsBase.Controls.Add(dgAbsAverage);
            grpAbsBase.Controls.Add(lblAbsFileNum);
            grpAbsBase.Controls.Add(btnAbsAveSet);
            grpAbsBase.Controls.Add(label65);
            grpAbsBase.Controls.Add(txtAbsAverage);
            grpAbsBase.Controls.Add(lblAbsDetcName);
            grpAbsBase.Controls.Add(label63);
            grpAbsBase.Controls.Add(lstAbsImgFile);
            grpAbsBase.Controls.Add(cmbAbsTarget);
            grpAbsBase.Controls.Add(pnlAbsCntFile);
            grpAbsBase.Controls.Add(pnlAbsImgPath);
            grpAbsBase.Controls.Add(label62);
            grpAbsBase.Controls.Add(label61);
            grpAbsBase.Controls.Add(label46);
            grpAbsBase.Controls.Add(label45);
            grpAbsBase.Controls.Add(lblAbsFacId);
            grpAbsBase.Controls.Add(lblAbsFacHeader);
            grpAbsBase.Location = new System.Drawing.Point(7, 7);
            grpAbsBase.Name = "grpAbsBase";
            grpAbsBase.Size = new System.Drawing.Size(548, 395);
            grpAbsBase.TabIndex = 0;
            grpAbsBase.TabStop = false;
            grpAbsBase.Text = "Average";
            // 
            // btnAbsAveDelete
            // 
            btnAbsAveDelete.Location = new System.Drawing.Point(284, 189);
            btnAbsAveDelete.Name = "btnAbsAveDelete";
            btnAbsAveDelete.Size = new System.Drawing.Size(55, 23);
            btnAbsAveDelete.TabIndex = 66;
            btnAbsAveDelete.Text = "Detele";
            btnAbsAveDelete.UseVisualStyleBackColor = true;
            btnAbsAveDelete.Click += new System.EventHandler(btnAbsAveDelete_Click);
            // 
            // btnAbsAveClear
            // 
            btnAbsAveClear.Location = new System.Drawing.Point(284, 166);
            btnAbsAveClear.Name = "btnAbsAveClear";
            btnAbsAveClear.Size = new System.Drawing.Size(55, 23);
            btnAbsAveClear.TabIndex = 65;
            btnAbsAveClear.Text = "Clear";
            btnAbsAveClear.UseVisualStyleBackColor = true;
            btnAbsAveClear.Click += new System.EventHandler(btnAbsAveClear_Click);
            // 
            // btnAbsAveRun
            // 
            btnAbsAveRun.Location = new System.Drawing.Point(462, 360);
            btnAbsAveRun.Name = "btnAbsAveRun";
            btnAbsAveRun.Size = new System.Drawing.Size(75, 23);
            btnAbsAveRun.TabIndex = 64;
            btnAbsAveRun.Text = "Run";
            btnAbsAveRun.UseVisualStyleBackColor = true;
            btnAbsAveRun.Click += new System.EventHandler(btnAbsAveRun_Click);
            // 
            // dgAbsAverage
            // 
            dgAbsAverage.AllowUserToAddRows = false;
            dgAbsAverage.AllowUserToDeleteRows = false;
            dgAbsAverage.AllowUserToResizeRows = false;
            dgAbsAverage.BackgroundColor = System.Drawing.SystemColors.Window;
            dgAbsAverage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgAbsAverage.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dgAbsAverage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgAbsAverage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { dgAbsColSetBtn, dgAbsColId, dgAbsColCategory, dgAbsFileNum, dgAbsColAveValue });
            dgAbsAverage.GridColor = System.Drawing.SystemColors.Control;
            dgAbsAverage.Location = new System.Drawing.Point(13, 147);
            dgAbsAverage.MultiSelect = false;
            dgAbsAverage.Name = "dgAbsAverage";
            dgAbsAverage.ReadOnly = true;
            dgAbsAverage.RowHeadersVisible = false;
            dgAbsAverage.RowHeadersWidth = 35;
            dgAbsAverage.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgAbsAverage.RowTemplate.Height = 21;
            dgAbsAverage.ScrollBars = System.Windows.Forms.ScrollBars.None;
            dgAbsAverage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgAbsAverage.Size = new System.Drawing.Size(265, 107);
            dgAbsAverage.TabIndex = 63;
            dgAbsAverage.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgAbsAverage_CellContentClick);
            dgAbsAverage.CurrentCellChanged += new System.EventHandler(dgAbsAverage_CurrentCellChanged);
            dgAbsAverage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(dgAbsAverage_PreviewKeyDown);
            // 
            // dgAbsColSetBtn
            // 
            dgAbsColSetBtn.Frozen = true;
            dgAbsColSetBtn.HeaderText = "";
            dgAbsColSetBtn.Name = "dgAbsColSetBtn";
            dgAbsColSetBtn.ReadOnly = true;
            dgAbsColSetBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            dgAbsColSetBtn.Width = 50;
            // 
            // dgAbsColId
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dgAbsColId.DefaultCellStyle = dataGridViewCellStyle13;
            dgAbsColId.Frozen = true;
            dgAbsColId.HeaderText = "";
            dgAbsColId.Name = "dgAbsColId";
            dgAbsColId.ReadOnly = true;
            dgAbsColId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            dgAbsColId.Width = 25;
            // 
            // dgAbsColCategory
            // 
            dgAbsColCategory.Frozen = true;
            dgAbsColCategory.HeaderText = "Category";
            dgAbsColCategory.Name = "dgAbsColCategory";
            dgAbsColCategory.ReadOnly = true;
            dgAbsColCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            dgAbsColCategory.Width = 75;
            // 
            // dgAbsFileNum
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dgAbsFileNum.DefaultCellStyle = dataGridViewCellStyle14;
            dgAbsFileNum.Frozen = true;
            dgAbsFileNum.HeaderText = "File";
            dgAbsFileNum.Name = "dgAbsFileNum";
            dgAbsFileNum.ReadOnly = true;
            dgAbsFileNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            dgAbsFileNum.Width = 35;
            // 
            // dgAbsColAveValue
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dgAbsColAveValue.DefaultCellStyle = dataGridViewCellStyle15;
            dgAbsColAveValue.Frozen = true;
            dgAbsColAveValue.HeaderText = "Average";
            dgAbsColAveValue.Name = "dgAbsColAveValue";
            dgAbsColAveValue.ReadOnly = true;
            dgAbsColAveValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            dgAbsColAveValue.Width = 75;
            // 
            // lblAbsFileNum
            // 
            lblAbsFileNum.AutoSize = true;
            lblAbsFileNum.Location = new System.Drawing.Point(398, 261);
            lblAbsFileNum.Name = "lblAbsFileNum";
            lblAbsFileNum.Size = new System.Drawing.Size(50, 12);
            lblAbsFileNum.TabIndex = 62;
            lblAbsFileNum.Text = "NN Files";
            // 
            // btnAbsAveSet
            // 
            btnAbsAveSet.Location = new System.Drawing.Point(482, 191);
            btnAbsAveSet.Name = "btnAbsAveSet";
            btnAbsAveSet.Size = new System.Drawing.Size(55, 23);
            btnAbsAveSet.TabIndex = 61;
            btnAbsAveSet.Text = "Set";
            btnAbsAveSet.UseVisualStyleBackColor = true;
            btnAbsAveSet.Click += new System.EventHandler(btnAbsAveSet_Click);
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            label65.Location = new System.Drawing.Point(395, 148);
            label65.Name = "label65";
            label65.Size = new System.Drawing.Size(139, 15);
            label65.TabIndex = 60;
            label65.Text = "Average value of [a]:";
            // 
            // txtAbsAverage
            // 
            txtAbsAverage.BackColor = System.Drawing.SystemColors.Control;
            txtAbsAverage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtAbsAverage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            txtAbsAverage.ForeColor = System.Drawing.SystemColors.WindowText;
            txtAbsAverage.Location = new System.Drawing.Point(426, 166);
            txtAbsAverage.Name = "txtAbsAverage";
            txtAbsAverage.ReadOnly = true;
            txtAbsAverage.Size = new System.Drawing.Size(111, 19);
            txtAbsAverage.TabIndex = 59;
            txtAbsAverage.TabStop = false;
            txtAbsAverage.Text = "1234567890123";
            txtAbsAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAbsDetcName
            // 
            lblAbsDetcName.AutoSize = true;
            lblAbsDetcName.ForeColor = System.Drawing.Color.MediumBlue;
            lblAbsDetcName.Location = new System.Drawing.Point(90, 17);
            lblAbsDetcName.Name = "lblAbsDetcName";
            lblAbsDetcName.Size = new System.Drawing.Size(90, 12);
            lblAbsDetcName.TabIndex = 58;
            lblAbsDetcName.Text = "lblAbsDetcName";
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Location = new System.Drawing.Point(4, 17);
            label63.Name = "label63";
            label63.Size = new System.Drawing.Size(82, 12);
            label63.TabIndex = 57;
            label63.Text = "Detector name:";
            // 
            // lstAbsImgFile
            // 
            lstAbsImgFile.FormattingEnabled = true;
            lstAbsImgFile.ItemHeight = 12;
            lstAbsImgFile.Location = new System.Drawing.Point(43, 260);
            lstAbsImgFile.Name = "lstAbsImgFile";
            lstAbsImgFile.ScrollAlwaysVisible = true;
            lstAbsImgFile.SelectionMode = System.Windows.Forms.SelectionMode.None;
            lstAbsImgFile.Size = new System.Drawing.Size(352, 124);
            lstAbsImgFile.TabIndex = 9;
            lstAbsImgFile.TabStop = false;
            // 
            // cmbAbsTarget
            // 
            cmbAbsTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAbsTarget.FormattingEnabled = true;
            cmbAbsTarget.Location = new System.Drawing.Point(52, 121);
            cmbAbsTarget.Name = "cmbAbsTarget";
            cmbAbsTarget.Size = new System.Drawing.Size(137, 20);
            cmbAbsTarget.TabIndex = 8;
            // 
            // pnlAbsCntFile
            // 
            pnlAbsCntFile.Controls.Add(btnAbsCntBrowse);
            pnlAbsCntFile.Controls.Add(txtAbsCntFile);
            pnlAbsCntFile.Location = new System.Drawing.Point(5, 90);
            pnlAbsCntFile.Name = "pnlAbsCntFile";
            pnlAbsCntFile.Size = new System.Drawing.Size(523, 25);
            pnlAbsCntFile.TabIndex = 7;
            // 
            // btnAbsCntBrowse
            // 
            btnAbsCntBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAbsCntBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAbsCntBrowse.Image")));
            btnAbsCntBrowse.Location = new System.Drawing.Point(487, 1);
            btnAbsCntBrowse.Name = "btnAbsCntBrowse";
            btnAbsCntBrowse.Size = new System.Drawing.Size(35, 23);
            btnAbsCntBrowse.TabIndex = 2;
            btnAbsCntBrowse.UseVisualStyleBackColor = true;
            btnAbsCntBrowse.Click += new System.EventHandler(btnAbsCntBrowse_Click);
            // 
            // txtAbsCntFile
            // 
            txtAbsCntFile.Location = new System.Drawing.Point(3, 3);
            txtAbsCntFile.Name = "txtAbsCntFile";
            txtAbsCntFile.Size = new System.Drawing.Size(480, 19);
            txtAbsCntFile.TabIndex = 1;
            txtAbsCntFile.Enter += new System.EventHandler(control_Enter);
            txtAbsCntFile.Leave += new System.EventHandler(txtAbsCntFile_Leave);
            // 
            // pnlAbsImgPath
            // 
            pnlAbsImgPath.Controls.Add(btnAbsImgBrowse);
            pnlAbsImgPath.Controls.Add(txtAbsImgPath);
            pnlAbsImgPath.Location = new System.Drawing.Point(6, 49);
            pnlAbsImgPath.Name = "pnlAbsImgPath";
            pnlAbsImgPath.Size = new System.Drawing.Size(523, 25);
            pnlAbsImgPath.TabIndex = 6;
            // 
            // btnAbsImgBrowse
            // 
            btnAbsImgBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btnAbsImgBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAbsImgBrowse.Image")));
            btnAbsImgBrowse.Location = new System.Drawing.Point(487, 1);
            btnAbsImgBrowse.Name = "btnAbsImgBrowse";
            btnAbsImgBrowse.Size = new System.Drawing.Size(35, 23);
            btnAbsImgBrowse.TabIndex = 2;
            btnAbsImgBrowse.UseVisualStyleBackColor = true;
            btnAbsImgBrowse.Click += new System.EventHandler(btnAbsImgBrowse_Click);
            // 
            // txtAbsImgPath
            // 
            txtAbsImgPath.Location = new System.Drawing.Point(3, 3);
            txtAbsImgPath.Name = "txtAbsImgPath";
            txtAbsImgPath.Size = new System.Drawing.Size(480, 19);
            txtAbsImgPath.TabIndex = 1;
            txtAbsImgPath.Enter += new System.EventHandler(control_Enter);
            txtAbsImgPath.Leave += new System.EventHandler(txtAbsImgPath_Leave);
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Location = new System.Drawing.Point(13, 259);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(26, 12);
            label62.TabIndex = 5;
            label62.Text = "File:";
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Location = new System.Drawing.Point(6, 125);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(40, 12);
            label61.TabIndex = 4;
            label61.Text = "Target:";
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Location = new System.Drawing.Point(6, 77);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(67, 12);
            label46.TabIndex = 3;
            label46.Text = "Counter file:";
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Location = new System.Drawing.Point(6, 36);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(63, 12);
            label45.TabIndex = 2;
            label45.Text = "Image path:";
            // 
            // lblAbsFacId
            // 
            lblAbsFacId.AutoSize = true;
            lblAbsFacId.ForeColor = System.Drawing.Color.MediumBlue;
            lblAbsFacId.Location = new System.Drawing.Point(354, 126);
            lblAbsFacId.Name = "lblAbsFacId";
            lblAbsFacId.Size = new System.Drawing.Size(65, 12);
            lblAbsFacId.TabIndex = 1;
            lblAbsFacId.Text = "lblAbsFacId";
            // 
            // lblAbsFacHeader
            // 
            lblAbsFacHeader.AutoSize = true;
            lblAbsFacHeader.Location = new System.Drawing.Point(287, 126);
            lblAbsFacHeader.Name = "lblAbsFacHeader";
            lblAbsFacHeader.Size = new System.Drawing.Size(60, 12);
            lblAbsFacHeader.TabIndex = 0;
            lblAbsFacHeader.Text = "Facility ID:";
            // 
            // pnlDebug
            // 
            pnlDebug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlDebug.Controls.Add(btnDebClear);
            pnlDebug.Controls.Add(txtDebug);
            pnlDebug.Controls.Add(btnDebClose);
            pnlDebug.Location = new System.Drawing.Point(996, 303);
            pnlDebug.Name = "pnlDebug";
            pnlDebug.Size = new System.Drawing.Size(688, 255);
            pnlDebug.TabIndex = 25;
            // 
            // btnDebClear
            // 
            btnDebClear.Location = new System.Drawing.Point(525, 3);
            btnDebClear.Name = "btnDebClear";
            btnDebClear.Size = new System.Drawing.Size(75, 23);
            btnDebClear.TabIndex = 2;
            btnDebClear.Text = "Clear";
            btnDebClear.UseVisualStyleBackColor = true;
            btnDebClear.Click += new System.EventHandler(btnDebClear_Click);
            // 
            // txtDebug
            // 
            txtDebug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtDebug.Location = new System.Drawing.Point(8, 32);
            txtDebug.Multiline = true;
            txtDebug.Name = "txtDebug";
            txtDebug.ReadOnly = true;
            txtDebug.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtDebug.Size = new System.Drawing.Size(663, 210);
            txtDebug.TabIndex = 1;
            // 
            // btnDebClose
            // 
            btnDebClose.Location = new System.Drawing.Point(GNUPLOT_WINDOW_HEIGHT, 3);
            btnDebClose.Name = "btnDebClose";
            btnDebClose.Size = new System.Drawing.Size(75, 23);
            btnDebClose.TabIndex = 0;
            btnDebClose.Text = "Close";
            btnDebClose.UseVisualStyleBackColor = true;
            btnDebClose.Click += new System.EventHandler(btnDebClose_Click);
            // 
            // tmMemory
            // 
            tmMemory.Tick += new System.EventHandler(tmMemory_Tick);
            // 
            // pnlInformation
            // 
            pnlInformation.BackColor = System.Drawing.SystemColors.ControlDark;
            pnlInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlInformation.Controls.Add(btnInfoClose);
            pnlInformation.Controls.Add(txtInformation);
            pnlInformation.Location = new System.Drawing.Point(773, 592);
            pnlInformation.Name = "pnlInformation";
            pnlInformation.Size = new System.Drawing.Size(450, 242);
            pnlInformation.TabIndex = UCL_TOP;
            // 
            // btnInfoClose
            // 
            btnInfoClose.Location = new System.Drawing.Point(192, 211);
            btnInfoClose.Name = "btnInfoClose";
            btnInfoClose.Size = new System.Drawing.Size(75, 23);
            btnInfoClose.TabIndex = 1;
            btnInfoClose.Text = "Close";
            btnInfoClose.UseVisualStyleBackColor = true;
            btnInfoClose.Click += new System.EventHandler(btnInfoClose_Click);
            // 
            // txtInformation
            // 
            txtInformation.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            txtInformation.Location = new System.Drawing.Point(12, 13);
            txtInformation.Multiline = true;
            txtInformation.Name = "txtInformation";
            txtInformation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtInformation.Size = new System.Drawing.Size(420, 192);
            txtInformation.TabIndex = 0;
            txtInformation.TabStop = false;
            // 
            // pnlAuto
            // 
            pnlAuto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlAuto.Controls.Add(lblAutoStatus);
            pnlAuto.Location = new System.Drawing.Point(589, 81);
            pnlAuto.Name = "pnlAuto";
            pnlAuto.Size = new System.Drawing.Size(375, 74);
            pnlAuto.TabIndex = 30;
            // 
            // lblAutoStatus
            // 
            lblAutoStatus.AutoSize = true;
            lblAutoStatus.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lblAutoStatus.ForeColor = System.Drawing.Color.Red;
            lblAutoStatus.Location = new System.Drawing.Point(52, 36);
            lblAutoStatus.Name = "lblAutoStatus";
            lblAutoStatus.Size = new System.Drawing.Size(126, 24);
            lblAutoStatus.TabIndex = 0;
            lblAutoStatus.Text = "AutoMode...";
            // 
            // tmAutoShow
            // 
            tmAutoShow.Tick += new System.EventHandler(tmAutoShow_Tick);
            // 
            // tmAuto
            // 
            tmAuto.Tick += new System.EventHandler(tmAuto_Tick);
            // 
            // sttStatus
            // 
            sttStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsStatus, tsProgress, tsMem });
            sttStatus.Location = new System.Drawing.Point(0, 875);
            sttStatus.Name = "sttStatus";
            sttStatus.Size = new System.Drawing.Size(1484, 23);
            sttStatus.TabIndex = 32;
            sttStatus.Text = "statusStrip1";
            // 
            // tsStatus
            // 
            tsStatus.Name = "tsStatus";
            tsStatus.Size = new System.Drawing.Size(46, 18);
            tsStatus.Text = "Status";
            // 
            // tsProgress
            // 
            tsProgress.Name = "tsProgress";
            tsProgress.Size = new System.Drawing.Size(200, 17);
            // 
            // tsMem
            // 
            tsMem.Name = "tsMem";
            tsMem.Size = new System.Drawing.Size(1221, 18);
            tsMem.Spring = true;
            tsMem.Text = "TotalMemory:";
            tsMem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uclAna
            // 
            uclAna.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            uclAna.Location = new System.Drawing.Point(735, 802);
            uclAna.Name = "uclAna";
            uclAna.Size = new System.Drawing.Size(635, UCL_HEIGHT);
            uclAna.TabIndex = 31;
            // 
            // uclPict
            // 
            uclPict.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            uclPict.Location = new System.Drawing.Point(UCL_LEFT, UCL_TOP);
            uclPict.Name = "uclPict";
            uclPict.Size = new System.Drawing.Size(UCL_WIDTH, UCL_HEIGHT);
            uclPict.TabIndex = 21;
            // 
            // uclPlt
            // 
            uclPlt.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            uclPlt.Location = new System.Drawing.Point(10, 667);
            uclPlt.Name = "uclPlt";
            uclPlt.Size = new System.Drawing.Size(635, UCL_HEIGHT);
            uclPlt.TabIndex = BACKPANEL_HEIGHT;
            // 
            // tmLinkageInterval
            // 
            tmLinkageInterval.Tick += new System.EventHandler(tmLinkageInterval_Tick);
            // 
            // tmLinkageTimeout
            // 
            tmLinkageTimeout.Tick += new System.EventHandler(tmLinkageTimeout_Tick);
            // 
            // pbxBack
            // 
            pbxBack.Location = new System.Drawing.Point(1372, 189);
            pbxBack.Name = "pbxBack";
            pbxBack.Size = new System.Drawing.Size(100, 50);
            pbxBack.TabIndex = 33;
            pbxBack.TabStop = false;
            // 
            // uclAbs
            // 
            uclAbs.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            uclAbs.Location = new System.Drawing.Point(1304, 245);
            uclAbs.Name = "uclAbs";
            uclAbs.Size = new System.Drawing.Size(791, 636);
            uclAbs.TabIndex = 34;
            // 
            // fmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1484, 898);
            this.Controls.Add(uclAbs);
            this.Controls.Add(pbxBack);
            this.Controls.Add(sttStatus);
            this.Controls.Add(uclAna);
            this.Controls.Add(pnlAuto);
            this.Controls.Add(pnlInformation);
            this.Controls.Add(pnlDebug);
            this.Controls.Add(tabMain);
            this.Controls.Add(uclPict);
            this.Controls.Add(menuStrip1);
            this.Controls.Add(uclPlt);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MainMenuStrip = menuStrip1;
            this.Name = "fmMain";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(fmMain_FormClosing);
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(fmMain_FormClosed);
            Shown += new System.EventHandler(fmMain_Shown);
            this.SizeChanged += new System.EventHandler(fmMain_SizeChanged);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            tabMain.ResumeLayout(false);
            tbpM_6.ResumeLayout(false);
            grpDetc.ResumeLayout(false);
            grpDetc.PerformLayout();
            pnlDetcCustom.ResumeLayout(false);
            pnlDetcCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbDetcHeight).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbDetcWidth).EndInit();
            tbpM_1.ResumeLayout(false);
            grpMsk.ResumeLayout(false);
            grpMsk.PerformLayout();
            grpMskSetting.ResumeLayout(false);
            grpMskSetting.PerformLayout();
            pnlMskMsk.ResumeLayout(false);
            pnlMskMsk.PerformLayout();
            pnlMskImg.ResumeLayout(false);
            pnlMskImg.PerformLayout();
            grpMskValue.ResumeLayout(false);
            grpMskValue.PerformLayout();
            pnlMskInc.ResumeLayout(false);
            pnlMskInc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskGreater).EndInit();
            pnlMskRange.ResumeLayout(false);
            grpMskRange.ResumeLayout(false);
            pnlMskRangeLt.ResumeLayout(false);
            pnlMskRangeLt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskRightY).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbMskRightX).EndInit();
            pnlMskRangeSt.ResumeLayout(false);
            pnlMskRangeSt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbMskLeftY).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbMskLeftX).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbxMsk).EndInit();
            tbpM_2.ResumeLayout(false);
            pnlOuterExe.ResumeLayout(false);
            pnlOuterExe.PerformLayout();
            grpCalFile.ResumeLayout(false);
            grpCalFile.PerformLayout();
            pnlRefine.ResumeLayout(false);
            pnlRefine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbSector).EndInit();
            grpCalDetector.ResumeLayout(false);
            grpCalDetector.PerformLayout();
            grpCalSetting.ResumeLayout(false);
            grpCalSetting.PerformLayout();
            pnlCalImg.ResumeLayout(false);
            pnlCalImg.PerformLayout();
            pnlCalMask.ResumeLayout(false);
            pnlCalMask.PerformLayout();
            grpCalWLSD.ResumeLayout(false);
            grpCalWLSD.PerformLayout();
            pnlInput01.ResumeLayout(false);
            pnlInput01.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbDistance).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbWaveLength).EndInit();
            grpRefTilts.ResumeLayout(false);
            grpRefTilts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbVertical).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbHorizontal).EndInit();
            grpCalBC.ResumeLayout(false);
            grpCalBC.PerformLayout();
            pnlCalRefBC.ResumeLayout(false);
            pnlCalRefBC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbCenterY).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbCenterX).EndInit();
            grpCalCalibrant.ResumeLayout(false);
            pnlCalAdd.ResumeLayout(false);
            pnlCalAdd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbD_AddN).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbD_AddW).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbD_Add).EndInit();
            tbpM_3.ResumeLayout(false);
            grpI_pUnit.ResumeLayout(false);
            grpPrcRange.ResumeLayout(false);
            grpPrcRange.PerformLayout();
            grpPrcAll.ResumeLayout(false);
            grpPrcAll.PerformLayout();
            pnlAveProcAll.ResumeLayout(false);
            pnlAveProcAll.PerformLayout();
            grpAveCal.ResumeLayout(false);
            grpAveCal.PerformLayout();
            grpAveOutput.ResumeLayout(false);
            grpAveOutput.PerformLayout();
            pnlAveOutput.ResumeLayout(false);
            pnlAveOutput.PerformLayout();
            grpAveStandard.ResumeLayout(false);
            grpAveStandard.PerformLayout();
            grpStdFile.ResumeLayout(false);
            grpStdFile.PerformLayout();
            pnlAveStdFactor.ResumeLayout(false);
            pnlAveStdFactor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbAveAbsAverage).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbStandard).EndInit();
            pnlAveStdPath.ResumeLayout(false);
            pnlAveStdPath.PerformLayout();
            pnlStdEnter.ResumeLayout(false);
            pnlStdEnter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ntbStdEnter).EndInit();
            grpAveInput.ResumeLayout(false);
            grpI_DataPath.ResumeLayout(false);
            grpI_DataPath.PerformLayout();
            pnlAveMaskFile.ResumeLayout(false);
            pnlAveMaskFile.PerformLayout();
            pnlAveInput.ResumeLayout(false);
            pnlAveInput.PerformLayout();
            tbpM_4.ResumeLayout(false);
            grpSubSub.ResumeLayout(false);
            grpSubSub.PerformLayout();
            pnlSubSubOutput.ResumeLayout(false);
            pnlSubSubOutput.PerformLayout();
            grpSubPsv.ResumeLayout(false);
            grpSubPsv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgSubCellFile).EndInit();
            ((System.ComponentModel.ISupportInitialize)ntbSubPsv).EndInit();
            grpSubBkArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgSubBkFile).EndInit();
            grpSubSmplArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgSmplFile).EndInit();
            grpSubAve.ResumeLayout(false);
            grpSubAve.PerformLayout();
            pnlSubAveInput.ResumeLayout(false);
            pnlSubAveInput.PerformLayout();
            pnlSubAveOutput.ResumeLayout(false);
            pnlSubAveOutput.PerformLayout();
            grpSubAveArea.ResumeLayout(false);
            grpSubAveArea.PerformLayout();
            tbpM_5.ResumeLayout(false);
            grpAnalysis.ResumeLayout(false);
            grpAnalysis.PerformLayout();
            tbpM_7.ResumeLayout(false);
            grpAbsCalibration.ResumeLayout(false);
            grpAbsCalibration.PerformLayout();
            pnlAbsCalWater.ResumeLayout(false);
            pnlAbsCalWater.PerformLayout();
            pnlAbsCalCell.ResumeLayout(false);
            pnlAbsCalCell.PerformLayout();
            grpAbsBase.ResumeLayout(false);
            grpAbsBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgAbsAverage).EndInit();
            pnlAbsCntFile.ResumeLayout(false);
            pnlAbsCntFile.PerformLayout();
            pnlAbsImgPath.ResumeLayout(false);
            pnlAbsImgPath.PerformLayout();
            pnlDebug.ResumeLayout(false);
            pnlDebug.PerformLayout();
            pnlInformation.ResumeLayout(false);
            pnlInformation.PerformLayout();
            pnlAuto.ResumeLayout(false);
            pnlAuto.PerformLayout();
            sttStatus.ResumeLayout(false);
            sttStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pbxBack).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
