/*
 * Builds the main form's controls in code. Generic helpers create each control with its name,
 * position, size and text, apply defaults by control type and add it to its parent.
 * InitializeComponent calls them to build the menus, status bar, timers, tabs and each tab's
 * contents. A parent must be created before its children, because each child is added to its
 * parent's Controls at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SAngler
{
	/// <summary>
	/// メインフォーム: 画面部品の生成と配置
	/// </summary>
	/// <remarks>
	///	Controls shared with the older version keep its positions and sizes. Events are wired by
	///	InitEvent; uclPict and uclPlt are created by the constructor. Tab captions are set by
	///	SetTabPage, and sizes, limits and initial values by Init and the InitXxx methods.
	/// </remarks>
	public partial class fmMain : clsInvisibleForm
	{
		#region 部品生成

		/// <summary>
		/// Creates control c named sName in parent at (iX, iY) with size (iW, iH) and text sText.
		/// Combo boxes are drop-down lists, numeric boxes align right, text boxes accept drops and
		/// grids have neither a new row nor row headers.
		/// </summary>
		private static void NewCtl<T>(ref T c, Control parent, string sName, int iX, int iY, int iW, int iH, string sText = null) where T : Control, new()
		{
			// A new instance always replaces whatever the field held, so each field is built
			// exactly once.
			c = new T();
			c.Name = sName;
			c.Location = new Point(iX, iY);
			c.Size = new Size(iW, iH);
			// A null sText keeps the control's default text; labels built this way are filled in
			// later.
			if (sText != null) c.Text = sText;
			if (c is ComboBox cmb) cmb.DropDownStyle = ComboBoxStyle.DropDownList;
			if (c is NumericUpDown ntb) ntb.TextAlign = HorizontalAlignment.Right;
			if (c is TextBox txt) txt.AllowDrop = true;
			if (c is DataGridView dgv)
			{
				dgv.AllowUserToAddRows = false;
				dgv.AllowUserToDeleteRows = false;
				dgv.AllowUserToResizeRows = false;
				dgv.RowHeadersVisible = false;
				dgv.MultiSelect = false;
				dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			}
			parent.Controls.Add(c);
		}

		/// <summary>
		/// Creates a label, check box or radio button c that sizes to its text sText.
		/// </summary>
		private static void NewCtl<T>(ref T c, Control parent, string sName, int iX, int iY, string sText) where T : Control, new()
		{
			// Size 0×0 is only a starting value; AutoSize then grows the control to fit sText.
			NewCtl(ref c, parent, sName, iX, iY, 0, 0, sText);
			c.AutoSize = true;
		}

		/// <summary>
		/// Creates the unsortable grid column col of width iW and adds it to dgv.
		/// </summary>
		private static void NewCol<T>(ref T col, DataGridView dgv, string sName, string sHeader, int iW, bool bReadOnly = true) where T : DataGridViewColumn, new()
		{
			col = new T();
			col.Name = sName;
			col.HeaderText = sHeader;
			col.Width = iW;
			col.SortMode = DataGridViewColumnSortMode.NotSortable;
			dgv.Columns.Add(col);
			// Columns are read-only unless bReadOnly is false, as for the check-box and editable
			// Name and Counter columns.
			col.ReadOnly = bReadOnly;
		}

		/// <summary>
		/// Creates the menu item item with its drop-down items.
		/// </summary>
		private static void NewMenu(ref ToolStripMenuItem item, string sName, string sText, params ToolStripItem[] arrItems)
		{
			item = new ToolStripMenuItem(sText);
			item.Name = sName;
			// Items are added in argument order, which is the order they appear in the drop-down.
			item.DropDownItems.AddRange(arrItems);
		}

		#endregion

		/// <summary>
		/// Creates and places every control of the form.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.SuspendLayout();

			#region メニュー / ステータス / タイマー
			NewMenu(ref closeToolStripMenuItem, "closeToolStripMenuItem", "Close");
			NewMenu(ref fileToolStripMenuItem, "fileToolStripMenuItem", "File", closeToolStripMenuItem);
			NewMenu(ref configSettingToolStripMenuItem, "configSettingToolStripMenuItem", "ConfigSetting");
			NewMenu(ref configCustomToolStripMenuItem, "configCustomToolStripMenuItem", "ConfigCustom");
			NewMenu(ref optionToolStripMenuItem, "optionToolStripMenuItem", "Option", configSettingToolStripMenuItem, configCustomToolStripMenuItem);
			NewMenu(ref pointPickViewerToolStripMenuItem, "pointPickViewerToolStripMenuItem", "PointPickViewer");
			NewMenu(ref eigerHdfConverterToolStripMenuItem, "eigerHdfConverterToolStripMenuItem", "EigerHdfConverter");
			NewMenu(ref toolsToolStripMenuItem, "toolsToolStripMenuItem", "Tools", pointPickViewerToolStripMenuItem, eigerHdfConverterToolStripMenuItem);
			NewMenu(ref AnalysisToolToolStripMenuItem, "AnalysisToolToolStripMenuItem", "AnalysisTool");
			NewMenu(ref analysisStripMenuItem, "analysisStripMenuItem", "Analysis", AnalysisToolToolStripMenuItem);
			NewMenu(ref aboutToolStripMenuItem, "aboutToolStripMenuItem", "About");
			menuStrip1 = new MenuStrip();
			menuStrip1.Name = "menuStrip1";
			menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, optionToolStripMenuItem, toolsToolStripMenuItem, analysisStripMenuItem, aboutToolStripMenuItem });

			tsStatus = new ToolStripStatusLabel("Status");
			tsStatus.Name = "tsStatus";
			tsProgress = new ToolStripProgressBar();
			tsProgress.Name = "tsProgress";
			tsProgress.Size = new Size(200, 17);
			tsProgressCount = new ToolStripStatusLabel();
			tsProgressCount.Name = "tsProgressCount";
			tsMem = new ToolStripStatusLabel("TotalMemory:");
			tsMem.Name = "tsMem";
			tsMem.Spring = true;
			tsMem.TextAlign = ContentAlignment.MiddleRight;
			sttStatus = new StatusStrip();
			sttStatus.Name = "sttStatus";
			sttStatus.Items.AddRange(new ToolStripItem[] { tsStatus, tsProgress, tsProgressCount, tsMem });

			tmMemory = new Timer(components);
			tmAutoShow = new Timer(components);
			tmAuto = new Timer(components);
			tmLinkageInterval = new Timer(components);
			tmLinkageTimeout = new Timer(components);
			ttpBtn = new ToolTip(components);
			ttpCounterFile = new ToolTip(components);
			#endregion

			#region タブ
			NewCtl(ref tabMain, this, "tabMain", 0, 28, 875, UCL_LEFT);
			NewCtl(ref tbpDetector, tabMain, "tbpDetector", 4, 22, 867, 605, "Detector");
			NewCtl(ref tbpMask, tabMain, "tbpMask", 4, 22, 867, 605, "Mask");
			NewCtl(ref tbpCalibration, tabMain, "tbpCalibration", 4, 22, 867, 605, "Cal");
			NewCtl(ref tbpAveraging, tabMain, "tbpAveraging", 4, 22, 867, 605, "Ave");
			NewCtl(ref tbpSubtract1, tabMain, "tbpSubtract1", 4, 22, 867, 605, "Sub_1");
			NewCtl(ref tbpSubtract2, tabMain, "tbpSubtract2", 4, 22, 867, 605, "Sub_2");
			NewCtl(ref tbpSubtract3, tabMain, "tbpSubtract3", 4, 22, 867, 605, "Sub_3");
			NewCtl(ref tbpAbsW, tabMain, "tbpAbsW", 4, 22, 867, 605, "ABS_W");
			NewCtl(ref tbpAbsGc, tabMain, "tbpAbsGc", 4, 22, 867, 605, "ABS_GC");
			#endregion

			#region Detector
			NewCtl(ref pnlDetcBack, tbpDetector, "pnlDetcBack", 0, 0, 875, 605);
			NewCtl(ref grpDetc, pnlDetcBack, "grpDetc", 7, 7, 548, 90, "Detector");
			NewCtl(ref label55, grpDetc, "label55", 7, 22, "Name:");
			NewCtl(ref cmbDetcName, grpDetc, "cmbDetcName", 48, 19, 125, 20);
			NewCtl(ref lblDetcPxSize, grpDetc, "lblDetcPxSize", 177, 22, "(9.9999x9.9999[mm]/Pixel)");
			lblDetcPxSize.Enabled = false;
			NewCtl(ref label60, grpDetc, "label60", 332, 22, "File type:");
			NewCtl(ref cmbDetcFileType, grpDetc, "cmbDetcFileType", 388, 19, 75, 20);
			NewCtl(ref label56, grpDetc, "label56", 7, 51, "Model:");
			NewCtl(ref cmbDetcModel, grpDetc, "cmbDetcModel", 48, 47, 151, 20);
			NewCtl(ref pnlDetcCustom, grpDetc, "pnlDetcCustom", 205, 45, 271, 28);
			NewCtl(ref label59, pnlDetcCustom, "label59", 5, 5, "Width");
			NewCtl(ref ntbDetcWidth, pnlDetcCustom, "ntbDetcWidth", 39, 3, 55, 19);
			NewCtl(ref label58, pnlDetcCustom, "label58", 110, 5, "Height");
			NewCtl(ref ntbDetcHeight, pnlDetcCustom, "ntbDetcHeight", 149, 2, 55, 19);
			NewCtl(ref label57, pnlDetcCustom, "label57", 219, 5, "[px]");
			NewCtl(ref btnDetcSet, pnlDetcBack, "btnDetcSet", 480, 577, 75, 23, "Set");

			NewCtl(ref grpDetcOutputImage, pnlDetcBack, "grpDetcOutputImage", 7, 103, 548, 135, "Output image");
			NewCtl(ref label28, grpDetcOutputImage, "label28", 9, 16, "Input path:");
			NewCtl(ref lblDetcInputFileType, grpDetcOutputImage, "lblDetcInputFileType", 80, 16, null);
			NewCtl(ref lblDetcTargetNum, grpDetcOutputImage, "lblDetcTargetNum", 460, 16, null);
			NewCtl(ref pnlDetcInput, grpDetcOutputImage, "pnlDetcInput", 11, 30, 525, 25);
			NewCtl(ref txtDetcInput, pnlDetcInput, "txtDetcInput", 3, 3, 480, 19);
			NewCtl(ref btnDetcInputBrowse, pnlDetcInput, "btnDetcInputBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref label43, grpDetcOutputImage, "label43", 9, 62, "Output type:");
			NewCtl(ref rdbDetcAve, grpDetcOutputImage, "rdbDetcAve", 90, 60, "Average");
			NewCtl(ref rdbDetcAdd, grpDetcOutputImage, "rdbDetcAdd", 170, 60, "Add");
			NewCtl(ref label23, grpDetcOutputImage, "label23", 300, 62, "File type:");
			NewCtl(ref cmbDetcOutputFileType, grpDetcOutputImage, "cmbDetcOutputFileType", 360, 58, 75, 20);
			NewCtl(ref lblDetcOutputFileType, grpDetcOutputImage, "lblDetcOutputFileType", 440, 62, null);
			NewCtl(ref label39, grpDetcOutputImage, "label39", 9, 86, "Output file:");
			NewCtl(ref pnlDetcOutput, grpDetcOutputImage, "pnlDetcOutput", 11, 100, 525, 25);
			NewCtl(ref txtDetcOutput, pnlDetcOutput, "txtDetcOutput", 3, 3, 480, 19);
			NewCtl(ref btnDetcOutputBrowse, pnlDetcOutput, "btnDetcOutputBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref btnDetcOutput, pnlDetcBack, "btnDetcOutput", 480, 244, 75, 23, "Output");
			#endregion

			#region Mask
			NewCtl(ref pnlMskBack, tbpMask, "pnlMskBack", 0, 0, 875, 605);
			NewCtl(ref grpMsk, pnlMskBack, "grpMsk", 7, 7, 548, 564);
			NewCtl(ref btnMskDraw, grpMsk, "btnMskDraw", 460, 15, 75, 23, "Draw");
			NewCtl(ref grpMskSetting, grpMsk, "grpMskSetting", 6, 39, 529, 59, "Detector");
			NewCtl(ref label48, grpMskSetting, "label48", 11, 17, "Name:");
			NewCtl(ref lblMskDetcName, grpMskSetting, "lblMskDetcName", 54, 17, null);
			NewCtl(ref label35, grpMskSetting, "label35", 11, 37, "Model:");
			NewCtl(ref lblMskDetcModel, grpMskSetting, "lblMskDetcModel", 54, 37, null);
			NewCtl(ref label24, grpMskSetting, "label24", 303, 17, "File type:");
			NewCtl(ref lblMskDetcFileType, grpMskSetting, "lblMskDetcFileType", 359, 17, null);
			NewCtl(ref label16, grpMsk, "label16", 9, 109, "Image file:");
			NewCtl(ref pnlMskImg, grpMsk, "pnlMskImg", 11, 121, 525, 25);
			NewCtl(ref txtMskImgFile, pnlMskImg, "txtMskImgFile", 3, 3, 480, 19);
			NewCtl(ref btnMskImgBrowse, pnlMskImg, "btnMskImgBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref label47, grpMsk, "label47", 9, 151, "Mask file:");
			NewCtl(ref pnlMskMsk, grpMsk, "pnlMskMsk", 11, 165, 525, 25);
			NewCtl(ref txtMskMaskFile, pnlMskMsk, "txtMskMaskFile", 3, 3, 480, 19);
			NewCtl(ref btnMskMaskBrowse, pnlMskMsk, "btnMskMaskBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref btnMskMaskClear, grpMsk, "btnMskMaskClear", 478, 190, 55, 23, "Clear");

			NewCtl(ref grpMskValue, grpMsk, "grpMskValue", 6, 215, 529, 340, "Mask making");
			NewCtl(ref ckbMskLess0, grpMskValue, "ckbMskLess0", 6, 18, "Less then 0");
			NewCtl(ref pnlMskInc, grpMskValue, "pnlMskInc", 104, 14, 100, 23);
			NewCtl(ref lblMskIncLeft, pnlMskInc, "lblMskIncLeft", 3, 5, "(");
			NewCtl(ref ckbMskInclude0, pnlMskInc, "ckbMskInclude0", 15, 4, "0 or less");
			NewCtl(ref lblMskIncRight, pnlMskInc, "lblMskIncRight", 87, 5, ")");
			NewCtl(ref ckbMskGreater, grpMskValue, "ckbMskGreater", 6, 40, "Greater than");
			NewCtl(ref ntbMskGreater, grpMskValue, "ntbMskGreater", 104, 38, 75, 19);
			NewCtl(ref ckbMskRange, grpMskValue, "ckbMskRange", 6, 62, "Square mask");
			NewCtl(ref btnMskSet, grpMskValue, "btnMskSet", 445, 13, 75, 23, "Set");
			NewCtl(ref pnlMskRange, grpMskValue, "pnlMskRange", 10, 81, 496, 156);
			NewCtl(ref dgvMskRange, pnlMskRange, "dgvMskRange", 3, 5, 235, 129);
			NewCol(ref clCheck, dgvMskRange, "clCheck", "", 30, false);
			NewCol(ref clStart, dgvMskRange, "clStart", "Start", 90);
			NewCol(ref clPastern, dgvMskRange, "clPastern", "", 20);
			NewCol(ref clLast, dgvMskRange, "clLast", "Last", 90);
			NewCtl(ref grpMskRange, pnlMskRange, "grpMskRange", 246, 5, 233, 110, "Square mask");
			NewCtl(ref pnlMskRangeSt, grpMskRange, "pnlMskRangeSt", 4, 14, 162, 23);
			NewCtl(ref label14, pnlMskRangeSt, "label14", 5, 5, "Start");
			NewCtl(ref label21, pnlMskRangeSt, "label21", 33, 5, "(");
			NewCtl(ref ntbMskLeftX, pnlMskRangeSt, "ntbMskLeftX", 44, 2, 45, 18);
			NewCtl(ref label11, pnlMskRangeSt, "label11", 92, 5, ",");
			NewCtl(ref ntbMskLeftY, pnlMskRangeSt, "ntbMskLeftY", 102, 2, 45, 18);
			NewCtl(ref label10, pnlMskRangeSt, "label10", 150, 5, ")");
			NewCtl(ref pbxMsk, grpMskRange, "pbxMsk", 29, 40, 64, 40);
			NewCtl(ref pnlMskRangeLt, grpMskRange, "pnlMskRangeLt", 62, 82, 165, 24);
			NewCtl(ref label13, pnlMskRangeLt, "label13", 5, 5, "Last");
			NewCtl(ref label22, pnlMskRangeLt, "label22", 32, 5, "(");
			NewCtl(ref ntbMskRightX, pnlMskRangeLt, "ntbMskRightX", 43, 2, 45, 18);
			NewCtl(ref label12, pnlMskRangeLt, "label12", 91, 5, ",");
			NewCtl(ref ntbMskRightY, pnlMskRangeLt, "ntbMskRightY", 101, 2, 45, 18);
			NewCtl(ref label19, pnlMskRangeLt, "label19", 149, 5, ")");
			NewCtl(ref btnMskModRange, pnlMskRange, "btnMskModRange", 366, 117, 55, 23, "Modify");
			NewCtl(ref btnMskAddRange, pnlMskRange, "btnMskAddRange", 424, 117, 55, 23, "Add");
			NewCtl(ref btnMskPaint, grpMskValue, "btnMskPaint", 5, 250, 75, 23, "Drawing");
			NewCtl(ref btnMskUniformity, grpMskValue, "btnMskUniformity", 85, 250, 90, 23, "Uniformity");
			NewCtl(ref lblMskReflectUniformity, grpMskValue, "lblMskReflectUniformity", 180, 255, "* Uniformity reflected");
			NewCtl(ref lblMskAddMaskHeader, grpMskValue, "lblMskAddMaskHeader", 9, 282, "Additional mask file:");
			NewCtl(ref pnlMskAddMask, grpMskValue, "pnlMskAddMask", 6, 296, 440, 25);
			NewCtl(ref txtMskAddMask, pnlMskAddMask, "txtMskAddMask", 3, 3, 395, 19);
			NewCtl(ref btnMskAddMaskBrowse, pnlMskAddMask, "btnMskAddMaskBrowse", 402, 1, 35, 23, "...");
			NewCtl(ref btnMskReadMask, grpMskValue, "btnMskReadMask", 450, 297, 75, 23, "Read");
			NewCtl(ref btnMskSave, pnlMskBack, "btnMskSave", 480, 577, 75, 23, "Save");

			// Process and link information, shown in debug mode only
			NewCtl(ref lblMskHeadPid, pnlMskBack, "lblMskHeadPid", 565, 10, "PID:");
			NewCtl(ref lblMskPid, pnlMskBack, "lblMskPid", 680, 10, null);
			NewCtl(ref lblMskHeadProcessName, pnlMskBack, "lblMskHeadProcessName", 565, 28, "Process:");
			NewCtl(ref lblMskProcessName, pnlMskBack, "lblMskProcessName", 680, 28, null);
			NewCtl(ref lblMskHeadProcessMarshal, pnlMskBack, "lblMskHeadProcessMarshal", 565, 46, "Marshal:");
			NewCtl(ref lblMskProcessMarshal, pnlMskBack, "lblMskProcessMarshal", 680, 46, null);
			NewCtl(ref lblMskHeadUri, pnlMskBack, "lblMskHeadUri", 565, 64, "URI:");
			NewCtl(ref lblMskUri, pnlMskBack, "lblMskUri", 680, 64, null);
			NewCtl(ref lblMskHeadChildPid, pnlMskBack, "lblMskHeadChildPid", 565, 82, "Child PID:");
			NewCtl(ref lblMskChildPid, pnlMskBack, "lblMskChildPid", 680, 82, null);
			NewCtl(ref lblMskHeadSignificant, pnlMskBack, "lblMskHeadSignificant", 565, 100, "Significant:");
			NewCtl(ref lblMskSignificant, pnlMskBack, "lblMskSignificant", 680, 100, null);
			NewCtl(ref lblMskEhcNameHeader, pnlMskBack, "lblMskEhcNameHeader", 565, 118, "EHC process:");
			NewCtl(ref lblMskEhcName, pnlMskBack, "lblMskEhcName", 680, 118, null);
			NewCtl(ref lblMskEhcMarshalHeader, pnlMskBack, "lblMskEhcMarshalHeader", 565, 136, "EHC marshal:");
			NewCtl(ref lblMskEhcMarshal, pnlMskBack, "lblMskEhcMarshal", 680, 136, null);
			NewCtl(ref lblMskEhcChildHeader, pnlMskBack, "lblMskEhcChildHeader", 565, 154, "EHC child PID:");
			NewCtl(ref lblMskEhcChild, pnlMskBack, "lblMskEhcChild", 680, 154, null);
			NewCtl(ref lblMskEhcUriHeader, pnlMskBack, "lblMskEhcUriHeader", 565, 172, "EHC URI:");
			NewCtl(ref lblMskEhcUri, pnlMskBack, "lblMskEhcUri", 680, 172, null);
			NewCtl(ref lblMskServerStart, pnlMskBack, "lblMskServerStart", 565, 190, "Server started");
			#endregion

			#region Calibration
			NewCtl(ref pnlCalBack, tbpCalibration, "pnlCalBack", 0, 0, 875, 605);
			NewCtl(ref grpCalFile, pnlCalBack, "grpCalFile", 7, 7, 548, 50, "Calibraton file");
			NewCtl(ref btnCalLoad, grpCalFile, "btnCalLoad", 6, 18, 55, 23, "File");
			NewCtl(ref txtCalLoadFile, grpCalFile, "txtCalLoadFile", 63, 20, 469, 19);
			txtCalLoadFile.ReadOnly = true;
			NewCtl(ref grpCalDetector, pnlCalBack, "grpCalDetector", 7, 63, 548, 59, "Detector");
			NewCtl(ref label40, grpCalDetector, "label40", 11, 17, "Name:");
			NewCtl(ref lblCalDetcName, grpCalDetector, "lblCalDetcName", 54, 17, null);
			NewCtl(ref label44, grpCalDetector, "label44", 11, 37, "Model:");
			NewCtl(ref lblCalDetcModel, grpCalDetector, "lblCalDetcModel", 54, 37, null);
			NewCtl(ref label38, grpCalDetector, "label38", 303, 17, "File type:");
			NewCtl(ref lblCalDetcFileType, grpCalDetector, "lblCalDetcFileType", 359, 17, null);

			// pnlRefine is placed by InitCalibration over the free lower right of this group.
			NewCtl(ref grpCalSetting, pnlCalBack, "grpCalSetting", 7, 126, 548, 380, "Setting");
			NewCtl(ref btnCalDraw, grpCalSetting, "btnCalDraw", 460, 13, 75, 23, "Draw");
			NewCtl(ref label32, grpCalSetting, "label32", 9, 34, "Image file:");
			NewCtl(ref pnlCalImg, grpCalSetting, "pnlCalImg", 11, 46, 525, 25);
			NewCtl(ref txtCalImgFile, pnlCalImg, "txtCalImgFile", 3, 3, 480, 19);
			NewCtl(ref btnCalImgBrowse, pnlCalImg, "btnCalImgBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref label51, grpCalSetting, "label51", 9, 75, "Mask file:");
			NewCtl(ref pnlCalMask, grpCalSetting, "pnlCalMask", 11, 90, 527, 25);
			NewCtl(ref txtCalMaskFile, pnlCalMask, "txtCalMaskFile", 3, 3, 480, 19);
			NewCtl(ref btnCalMaskBrowse, pnlCalMask, "btnCalMaskBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref btnCalMaskClear, grpCalSetting, "btnCalMaskClear", 478, 116, 55, 23, "Clear");
			NewCtl(ref grpCalBC, grpCalSetting, "grpCalBC", 5, 136, 273, 49);
			NewCtl(ref ckbRefBC, grpCalBC, "ckbRefBC", 7, 0, "Refine BeamCenter");
			NewCtl(ref pnlCalRefBC, grpCalBC, "pnlCalRefBC", 10, 16, 263, 27);
			NewCtl(ref label34, pnlCalRefBC, "label34", 4, 6, "X");
			NewCtl(ref ntbCenterX, pnlCalRefBC, "ntbCenterX", 21, 3, 75, 19);
			NewCtl(ref label33, pnlCalRefBC, "label33", 114, 6, "Y");
			NewCtl(ref ntbCenterY, pnlCalRefBC, "ntbCenterY", 131, 3, 75, 19);
			NewCtl(ref label26, pnlCalRefBC, "label26", 217, 6, "[px]");
			NewCtl(ref grpCalWLSD, grpCalSetting, "grpCalWLSD", 5, 189, 273, 86);
			NewCtl(ref ckbRefWL, grpCalWLSD, "ckbRefWL", 7, 0, "Refine Wavelength or Camera distance");
			NewCtl(ref label3, grpCalWLSD, "label3", 23, 16, "* Choose the value you want to refine.");
			NewCtl(ref pnlInput01, grpCalWLSD, "pnlInput01", 12, 31, 255, 47);
			NewCtl(ref rdbWavelength, pnlInput01, "rdbWavelength", 3, 3, "Wavelength [A]");
			NewCtl(ref ntbWaveLength, pnlInput01, "ntbWaveLength", 149, 3, 95, 19);
			NewCtl(ref rdbDistance, pnlInput01, "rdbDistance", 3, 24, "Camera distance [mm]");
			NewCtl(ref ntbDistance, pnlInput01, "ntbDistance", 149, 24, 95, 19);
			NewCtl(ref grpRefTilts, grpCalSetting, "grpRefTilts", 5, 279, 273, 47);
			NewCtl(ref ckbRefTilts, grpRefTilts, "ckbRefTilts", 7, 0, "Refine Tilts");
			NewCtl(ref label42, grpRefTilts, "label42", 13, 20, "H");
			NewCtl(ref ntbHorizontal, grpRefTilts, "ntbHorizontal", 32, 16, 75, 19);
			NewCtl(ref label41, grpRefTilts, "label41", 120, 20, "V");
			NewCtl(ref ntbVertical, grpRefTilts, "ntbVertical", 139, 16, 75, 19);
			NewCtl(ref label27, grpRefTilts, "label27", 223, 20, "[degree]");
			NewCtl(ref ckbRefSurveyPoint, grpCalSetting, "ckbRefSurveyPoint", 8, 330, "Survey point");
			NewCtl(ref ckbRefDisplay, grpCalSetting, "ckbRefDisplay", 8, 354, "Display");
			NewCtl(ref btnRefRedraw, grpCalSetting, "btnRefRedraw", 80, 350, 55, 23, "Redraw");
			NewCtl(ref grpCalCalibrant, grpCalSetting, "grpCalCalibrant", 284, 136, 258, 180, "Calibrant");
			NewCtl(ref cmbCalibrant, grpCalCalibrant, "cmbCalibrant", 7, 17, 150, 20);
			NewCtl(ref btnCalibLoad, grpCalCalibrant, "btnCalibLoad", 177, 15, 55, 23, "Load");
			NewCtl(ref pnlD, grpCalCalibrant, "pnlD", 7, 43, 210, 100);
			pnlD.BackColor = SystemColors.Window;
			pnlD.BorderStyle = BorderStyle.FixedSingle;
			NewCtl(ref vsbChb, grpCalCalibrant, "vsbChb", 218, 43, 14, 100);
			NewCtl(ref pnlCalAdd, grpCalCalibrant, "pnlCalAdd", 3, 147, 248, 27);
			NewCtl(ref ckbAdd, pnlCalAdd, "ckbAdd", 3, 5, "Add d=");
			NewCtl(ref ntbD_Add, pnlCalAdd, "ntbD_Add", 61, 4, 70, 19);
			ntbD_Add.DecimalPlaces = 5;
			NewCtl(ref label31, pnlCalAdd, "label31", 135, 7, "+/-");
			NewCtl(ref ntbD_AddW, pnlCalAdd, "ntbD_AddW", 160, 4, 45, 19);

			NewCtl(ref pnlRefine, pnlCalBack, "pnlRefine", 152, 446, 400, 25);
			NewCtl(ref label37, pnlRefine, "label37", 6, 6, "Num sectors");
			NewCtl(ref ntbSector, pnlRefine, "ntbSector", 82, 4, 61, 19);
			NewCtl(ref label49, pnlRefine, "label49", 150, 6, "Match:");
			NewCtl(ref pbxCalMatch, pnlRefine, "pbxCalMatch", 195, 5, 50, 15);
			NewCtl(ref lblCalMatch, pnlRefine, "lblCalMatch", 250, 6, null);
			NewCtl(ref btnRefine, pnlRefine, "btnRefine", 322, 1, 75, 23, "Start");

			NewCtl(ref pnlParamHistory, pnlCalBack, "pnlParamHistory", 562, 7, 305, 300);
			NewCtl(ref label67, pnlParamHistory, "label67", 3, 3, "Parameter history");
			NewCtl(ref dgvCalParamHistory, pnlParamHistory, "dgvCalParamHistory", 3, 20, 299, 240);
			NewCol(ref colHisNo, dgvCalParamHistory, "colHisNo", "No", 30);
			NewCol(ref colHisCenterX, dgvCalParamHistory, "colHisCenterX", "Center X", 75);
			NewCol(ref colHisCenterY, dgvCalParamHistory, "colHisCenterY", "Center Y", 75);
			NewCol(ref colHisWavelength, dgvCalParamHistory, "colHisWavelength", "Wavelength", 75);
			NewCol(ref colHisDistance, dgvCalParamHistory, "colHisDistance", "Distance", 75);
			NewCol(ref colHisHorizontal, dgvCalParamHistory, "colHisHorizontal", "H", 75);
			NewCol(ref colHisVertical, dgvCalParamHistory, "colHisVertical", "V", 75);
			NewCol(ref colHisMatch, dgvCalParamHistory, "colHisMatch", "Match", 50);
			NewCtl(ref btnHistoryClear, pnlParamHistory, "btnHistoryClear", 3, 265, 55, 23, "Clear");
			NewCtl(ref btnParamSet, pnlParamHistory, "btnParamSet", 247, 265, 55, 23, "Set");

			NewCtl(ref btnRegist, pnlCalBack, "btnRegist", 402, 577, 75, 23, "Regist");
			NewCtl(ref btnCalSave, pnlCalBack, "btnCalSave", 480, 577, 75, 23, "Save");

			// Link information, shown in debug mode only
			NewCtl(ref lblCalEhcNameHeader, pnlCalBack, "lblCalEhcNameHeader", 565, 320, "EHC process:");
			NewCtl(ref lblCalEhcName, pnlCalBack, "lblCalEhcName", 680, 320, null);
			NewCtl(ref lblCalEhcMarshalHeader, pnlCalBack, "lblCalEhcMarshalHeader", 565, 338, "EHC marshal:");
			NewCtl(ref lblCalEhcMarshal, pnlCalBack, "lblCalEhcMarshal", 680, 338, null);
			NewCtl(ref lblCalEhcChildHeader, pnlCalBack, "lblCalEhcChildHeader", 565, 356, "EHC child PID:");
			NewCtl(ref lblCalEhcChild, pnlCalBack, "lblCalEhcChild", 680, 356, null);
			NewCtl(ref lblCalEhcUriHeader, pnlCalBack, "lblCalEhcUriHeader", 565, 374, "EHC URI:");
			NewCtl(ref lblCalEhcUri, pnlCalBack, "lblCalEhcUri", 680, 374, null);
			#endregion

			#region Averaging
			NewCtl(ref pnlAveBack, tbpAveraging, "pnlAveBack", 0, 0, 868, 605);
			NewCtl(ref grpAveInput, pnlAveBack, "grpAveInput", 7, 7, 855, 90, "Input");
			NewCtl(ref grpAveData, grpAveInput, "grpAveData", 6, 13, 535, 72, "Data path");
			NewCtl(ref pnlAveInput, grpAveData, "pnlAveInput", 4, 14, 523, 25);
			NewCtl(ref txtAveInputPath, pnlAveInput, "txtAveInputPath", 3, 3, 480, 19);
			NewCtl(ref btnAveInBrowse, pnlAveInput, "btnAveInBrowse", 487, 1, 35, 23, "...");
			NewCtl(ref pnlAveMaskFile, grpAveData, "pnlAveMaskFile", 4, 42, 523, 25);
			NewCtl(ref txtAveMaskFile, pnlAveMaskFile, "txtAveMaskFile", 3, 3, 480, 19);
			NewCtl(ref btnAveMaskBrowse, pnlAveMaskFile, "btnAveMaskBrowse", 487, 1, 35, 23, "...");
			// PointPickViewer link information, shown in debug mode only
			NewCtl(ref pnlPointPickViewerState, grpAveInput, "pnlPointPickViewerState", 547, 13, 300, 72);
			NewCtl(ref label2, pnlPointPickViewerState, "label2", 3, 5, "PPV PID:");
			NewCtl(ref lblAutoPid, pnlPointPickViewerState, "lblAutoPid", 70, 5, null);
			NewCtl(ref lblH_Uri, pnlPointPickViewerState, "lblH_Uri", 3, 25, "PPV URI:");
			NewCtl(ref lblAutoUri, pnlPointPickViewerState, "lblAutoUri", 70, 25, null);

			NewCtl(ref grpAveOutput, pnlAveBack, "grpAveOutput", 7, 100, 855, 300, "Output");
			NewCtl(ref label1, grpAveOutput, "label1", 7, 19, "Data path:");
			NewCtl(ref pnlAveOutput, grpAveOutput, "pnlAveOutput", 72, 13, 470, 25);
			NewCtl(ref txtAveOutputPath, pnlAveOutput, "txtAveOutputPath", 3, 3, 425, 19);
			NewCtl(ref btnAveOutBrowse, pnlAveOutput, "btnAveOutBrowse", 432, 1, 35, 23, "...");
			NewCtl(ref label17, grpAveOutput, "label17", 6, 46, "1st Column:");
			NewCtl(ref cmbAveOutCol, grpAveOutput, "cmbAveOutCol", 85, 42, 156, 20);
			NewCtl(ref label9, grpAveOutput, "label9", 260, 46, "Pixel pitch:");
			NewCtl(ref lblAvePixcel, grpAveOutput, "lblAvePixcel", 330, 46, null);
			NewCtl(ref lblAvePitch, grpAveOutput, "lblAvePitch", 440, 46, null);
			NewCtl(ref cmbAveMulti, grpAveOutput, "cmbAveMulti", 500, 42, 70, 20);
			NewCtl(ref label30, grpAveOutput, "label30", 600, 46, "(binning)");
			NewCtl(ref ckbNormlize, grpAveOutput, "ckbNormlize", 13, 64, "Normalize");
			NewCtl(ref grpAveNormlize, grpAveOutput, "grpAveNormlize", 6, 64, 843, 230);
			NewCtl(ref rdbUseFactor, grpAveNormlize, "rdbUseFactor", 13, 16, "Use input factor:");
			NewCtl(ref pnlUseFactor, grpAveNormlize, "pnlUseFactor", 130, 12, 260, 25);
			NewCtl(ref label18, pnlUseFactor, "label18", 5, 6, "I (export) = I (ORG) / ");
			NewCtl(ref ntbUseFactor, pnlUseFactor, "ntbUseFactor", 150, 2, 85, 19);
			NewCtl(ref rdbUseFile, grpAveNormlize, "rdbUseFile", 13, 38, "Use file:");
			NewCtl(ref grpUseFile, grpAveNormlize, "grpUseFile", 6, 38, 831, 186);
			NewCtl(ref label36, grpUseFile, "label36", 7, 22, "Facility:");
			NewCtl(ref cmbFacility, grpUseFile, "cmbFacility", 66, 18, 120, 20);
			NewCtl(ref btnCounterFile, grpUseFile, "btnCounterFile", 192, 16, 105, 23, "CounterFile entry");
			NewCtl(ref lblCounterFileNum, grpUseFile, "lblCounterFileNum", 300, 22, null);
			NewCtl(ref label8, grpUseFile, "label8", 380, 22, "Counter file:");
			NewCtl(ref cmbAveCounterFile, grpUseFile, "cmbAveCounterFile", 455, 18, 75, 20);
			// I (export) = I (ORG) / ((I0 - dark) x thickness) x multiplier
			NewCtl(ref pnlAveStdFactor, grpUseFile, "pnlAveStdFactor", 4, 42, 820, 50);
			NewCtl(ref label15, pnlAveStdFactor, "label15", 3, 30, "I (export) = I (ORG) / ((");
			NewCtl(ref cmbNormCol, pnlAveStdFactor, "cmbNormCol", 170, 26, 77, 20);
			NewCtl(ref label4, pnlAveStdFactor, "label4", 250, 30, "-");
			NewCtl(ref cmbSubDark, pnlAveStdFactor, "cmbSubDark", 262, 26, 70, 20);
			NewCtl(ref pnlNonOrDark, pnlAveStdFactor, "pnlNonOrDark", 336, 4, 165, 44);
			NewCtl(ref rdbUseDark, pnlNonOrDark, "rdbUseDark", 3, 2, "Dark file");
			NewCtl(ref rdbNonDark, pnlNonOrDark, "rdbNonDark", 3, 24, "Value");
			NewCtl(ref ntbAveAbsAverage, pnlNonOrDark, "ntbAveAbsAverage", 70, 22, 90, 19);
			NewCtl(ref label5, pnlAveStdFactor, "label5", 505, 30, ") x");
			NewCtl(ref lblAveHSampleThickness, pnlAveStdFactor, "lblAveHSampleThickness", 530, 0, null);
			NewCtl(ref ntbSampleThickness, pnlAveStdFactor, "ntbSampleThickness", 530, 26, 85, 19);
			NewCtl(ref label6, pnlAveStdFactor, "label6", 620, 30, ") x");
			NewCtl(ref label7, pnlAveStdFactor, "label7", 645, 12, "Multiplier");
			NewCtl(ref ntbMultipleFactor, pnlAveStdFactor, "ntbMultipleFactor", 645, 26, 85, 19);
			NewCtl(ref dgvCategory, grpUseFile, "dgvCategory", 6, 96, 420, 48);
			NewCol(ref dgAveColCategory, dgvCategory, "dgAveColCategory", "Type", 60);
			NewCol(ref dgAveColFileBtn, dgvCategory, "dgAveColFileBtn", "File", 50);
			NewCol(ref dgAveColFile, dgvCategory, "dgAveColFile", "Num", 50);
			NewCol(ref dgAveColCounter, dgvCategory, "dgAveColCounter", "Counter", 80, false);
			NewCol(ref dgAveColAverage, dgvCategory, "dgAveColAverage", "Average", 100);
			NewCtl(ref label29, grpUseFile, "label29", 432, 96, "File:");
			NewCtl(ref lstImageFile, grpUseFile, "lstImageFile", 470, 96, 355, 84);
			lstImageFile.SelectionMode = SelectionMode.None;
			lstImageFile.HorizontalScrollbar = true;
			NewCtl(ref dgvImageEiger, grpUseFile, "dgvImageEiger", 470, 96, 355, 84);
			NewCol(ref dataGridViewTextBoxColumn1, dgvImageEiger, "dataGridViewTextBoxColumn1", "File", 145);
			NewCol(ref dataGridViewTextBoxColumn2, dgvImageEiger, "dataGridViewTextBoxColumn2", "Datalist", 135);
			NewCol(ref dataGridViewTextBoxColumn3, dgvImageEiger, "dataGridViewTextBoxColumn3", "Num", 50);

			NewCtl(ref grpI_pUnit, pnlAveBack, "grpI_pUnit", 7, 405, 855, 168, "Data processing");
			NewCtl(ref grpPrcAll, grpI_pUnit, "grpPrcAll", 7, 14, 199, 148, "All");
			NewCtl(ref label25, grpPrcAll, "label25", 8, 14, "All files in the input folder.");
			NewCtl(ref ckbPrcAllIndiv, grpPrcAll, "ckbPrcAllIndiv", 9, 35, "Individual");
			NewCtl(ref ckbPrcAllAve, grpPrcAll, "ckbPrcAllAve", 9, 57, "Average");
			NewCtl(ref pnlPrcAllAve, grpPrcAll, "pnlPrcAllAve", 11, 74, 183, 43);
			NewCtl(ref label20, pnlPrcAllAve, "label20", 4, 2, "Output name:");
			NewCtl(ref txtPrcAllAve, pnlPrcAllAve, "txtPrcAllAve", 4, 16, 175, 19);
			NewCtl(ref grpPrcEigerAll, grpI_pUnit, "grpPrcEigerAll", 7, 14, 440, 148, "All");
			NewCtl(ref lblAvePrcEigerFilterHeader, grpPrcEigerAll, "lblAvePrcEigerFilterHeader", 6, 18, "Filter:");
			NewCtl(ref txtPrcEigerFilter, grpPrcEigerAll, "txtPrcEigerFilter", 50, 14, 150, 19);
			NewCtl(ref btnPrcEigerTargetReload, grpPrcEigerAll, "btnPrcEigerTargetReload", 205, 12, 55, 23, "Reload");
			NewCtl(ref chkPrcEigerTargetAllCheck, grpPrcEigerAll, "chkPrcEigerTargetAllCheck", 6, 39, "All");
			NewCtl(ref lblPrcEigerTargetNum, grpPrcEigerAll, "lblPrcEigerTargetNum", 200, 40, null);
			NewCtl(ref dgvPrcEigerTargetFile, grpPrcEigerAll, "dgvPrcEigerTargetFile", 6, 58, 254, 84);
			NewCol(ref ClEigerCheck, dgvPrcEigerTargetFile, "ClEigerCheck", "", 25, false);
			NewCol(ref dataGridViewTextBoxColumn4, dgvPrcEigerTargetFile, "dataGridViewTextBoxColumn4", "File", 210);
			NewCtl(ref chkPrcEigerTargetIndiv, grpPrcEigerAll, "chkPrcEigerTargetIndiv", 266, 14, "Individual");
			NewCtl(ref pnlPrcEigerIndividual, grpPrcEigerAll, "pnlPrcEigerIndividual", 280, 32, 155, 43);
			NewCtl(ref label46, pnlPrcEigerIndividual, "label46", 3, 2, "Name rule:");
			NewCtl(ref rdbEigerRuleDatalist, pnlPrcEigerIndividual, "rdbEigerRuleDatalist", 3, 20, "Datalist");
			NewCtl(ref rdbEigerRuleSerial, pnlPrcEigerIndividual, "rdbEigerRuleSerial", 80, 20, "Serial");
			NewCtl(ref chkPrcEigerTargetAll, grpPrcEigerAll, "chkPrcEigerTargetAll", 266, 80, "Average");
			NewCtl(ref pnlPrcEigerTargetAllName, grpPrcEigerAll, "pnlPrcEigerTargetAllName", 280, 98, 155, 43);
			NewCtl(ref label50, pnlPrcEigerTargetAllName, "label50", 3, 2, "Output name:");
			NewCtl(ref txtPrcEigerTargetAllName, pnlPrcEigerTargetAllName, "txtPrcEigerTargetAllName", 3, 16, 148, 19);
			NewCtl(ref grpPrcRange, grpI_pUnit, "grpPrcRange", 455, 14, 393, 148, "Range selection");
			NewCtl(ref dgvAveRangeList, grpPrcRange, "dgvAveRangeList", 6, 14, 320, 76);
			NewCol(ref colAveRangeNo, dgvAveRangeList, "colAveRangeNo", "No", 30);
			NewCol(ref colAveRangeFile, dgvAveRangeList, "colAveRangeFile", "File", 50);
			NewCol(ref colAveRangeIndiv, dgvAveRangeList, "colAveRangeIndiv", "Indiv.", 45, false);
			NewCol(ref colAveRangeAve, dgvAveRangeList, "colAveRangeAve", "Ave.", 40, false);
			NewCol(ref colAveRangeName, dgvAveRangeList, "colAveRangeName", "Name", 140, false);
			NewCtl(ref btnRangeListClear, grpPrcRange, "btnRangeListClear", 332, 14, 55, 23, "Clear");
			NewCtl(ref btnRangeListDel, grpPrcRange, "btnRangeListDel", 332, 37, 55, 23, "Delete");
			NewCtl(ref lstAveRangeItem, grpPrcRange, "lstAveRangeItem", 6, 95, 250, 48);
			lstAveRangeItem.SelectionMode = SelectionMode.None;
			NewCtl(ref dgvAveRangeEiger, grpPrcRange, "dgvAveRangeEiger", 6, 95, 250, 48);
			NewCol(ref clAveRangeFile, dgvAveRangeEiger, "clAveRangeFile", "File", 100);
			NewCol(ref clAveRangeDatalist, dgvAveRangeEiger, "clAveRangeDatalist", "Datalist", 100);
			NewCol(ref clAveRangeIndex, dgvAveRangeEiger, "clAveRangeIndex", "Index", 50);
			NewCtl(ref lblAveFileNum, grpPrcRange, "lblAveFileNum", 262, 98, null);
			NewCtl(ref btnAddRange, grpPrcRange, "btnAddRange", 332, 119, 55, 23, "Add");

			NewCtl(ref ckbAveSignificant, pnlAveBack, "ckbAveSignificant", 7, 580, "Significant");
			NewCtl(ref ntbAveSignificant, pnlAveBack, "ntbAveSignificant", 100, 578, 75, 19);
			NewCtl(ref btnAveAuto, pnlAveBack, "btnAveAuto", 402, 577, 75, 23, "Autorun");
			NewCtl(ref btnAveRun, pnlAveBack, "btnAveRun", 480, 577, 75, 23, "Run");
			#endregion

			#region Subtraction / ABS
			NewCtl(ref uclSub1, tbpSubtract1, "uclSub1", 0, 0, 867, 605);
			NewCtl(ref uclSub2, tbpSubtract2, "uclSub2", 0, 0, 867, 605);
			NewCtl(ref uclSub3, tbpSubtract3, "uclSub3", 0, 0, 867, 605);
			NewCtl(ref uclCtrlW, tbpAbsW, "uclCtrlW", 0, 0, 867, 605);
			NewCtl(ref uclCtrlGc, tbpAbsGc, "uclCtrlGc", 0, 0, 867, 605);
			NewCtl(ref uclAbs, this, "uclAbs", 880, UCL_TOP, UCL_WIDTH, UCL_HEIGHT);
			NewCtl(ref uclAbsGc, this, "uclAbsGc", 880, UCL_TOP, UCL_WIDTH, UCL_HEIGHT);
			// These panels were laid out for a 6 x 12 font; scaled to a wider one they outgrow their tab.
			foreach (ContainerControl ctl in new ContainerControl[] { uclSub2, uclSub3, uclCtrlW, uclCtrlGc })
			{
				ctl.Scale(new SizeF(6F / ctl.CurrentAutoScaleDimensions.Width, 12F / ctl.CurrentAutoScaleDimensions.Height));
				ctl.Size = ctl.Parent.Size;
			}
			#endregion

			#region Information / 自動実行パネル / 背景
			NewCtl(ref pnlInformation, this, "pnlInformation", 465, 195, 650, 330);
			pnlInformation.BackColor = SystemColors.ControlDark;
			pnlInformation.BorderStyle = BorderStyle.FixedSingle;
			NewCtl(ref lblInfoTitle, pnlInformation, "lblInfoTitle", 12, 10, null);
			NewCtl(ref label45, pnlInformation, "label45", 480, 10, "Num:");
			NewCtl(ref lblInfoFileNum, pnlInformation, "lblInfoFileNum", 520, 10, null);
			NewCtl(ref dgvInfoItem, pnlInformation, "dgvInfoItem", 12, 30, 624, 230);
			NewCol(ref clInfoNo, dgvInfoItem, "clInfoNo", "No", 40);
			NewCol(ref clInfoItem, dgvInfoItem, "clInfoItem", "Item", 575);
			NewCtl(ref ckbNotShow, pnlInformation, "ckbNotShow", 12, 270, "Do not show again");
			NewCtl(ref btnInfoClose, pnlInformation, "btnInfoClose", 288, 295, 75, 23, "Close");

			NewCtl(ref pnlAuto, this, "pnlAuto", 602, 81, 375, 74);
			pnlAuto.BorderStyle = BorderStyle.FixedSingle;
			NewCtl(ref lblAutoTitle, pnlAuto, "lblAutoTitle", 10, 6, null);
			NewCtl(ref lblAutoStatus, pnlAuto, "lblAutoStatus", 52, 36, "AutoMode...");
			lblAutoStatus.Font = new Font("MS UI Gothic", 18F);

			NewCtl(ref pbxBack, this, "pbxBack", 1200, 300, 350, 350);
			#endregion

			// Handlers of these controls that InitEvent does not wire
			cmbCalibrant.Leave += new System.EventHandler(cmbCalibrant_Leave);
			cmbAveOutCol.SelectedIndexChanged += new System.EventHandler(cmbAveOutCol_SelectedIndexChanged);
			dgvInfoItem.CellValueChanged += new DataGridViewCellEventHandler(dgvInfoItem_CellValueChanged);

			this.Controls.Add(sttStatus);
			this.Controls.Add(menuStrip1);
			this.MainMenuStrip = menuStrip1;
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(FORM_WIDTH, FORM_HEIGHT);
			this.Name = "fmMain";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
