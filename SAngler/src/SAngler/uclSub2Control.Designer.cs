using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclSub2Control : UserControl
    {
        /// <summary>
        /// Component準備
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uclSub2Control));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnSubtract = new System.Windows.Forms.Button();
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pbxAllAve = new System.Windows.Forms.PictureBox();
            this.pbxIndiv = new System.Windows.Forms.PictureBox();
            this.grpCounter = new System.Windows.Forms.GroupBox();
            this.lblCounterFileNum = new System.Windows.Forms.Label();
            this.btnCounterFile = new System.Windows.Forms.Button();
            this.cmbColI1 = new System.Windows.Forms.ComboBox();
            this.label76 = new System.Windows.Forms.Label();
            this.cmbColI0 = new System.Windows.Forms.ComboBox();
            this.label75 = new System.Windows.Forms.Label();
            this.cmbFacility = new System.Windows.Forms.ComboBox();
            this.label74 = new System.Windows.Forms.Label();
            this.pnlCf = new System.Windows.Forms.Panel();
            this.lblConversionFactorFlg = new System.Windows.Forms.Label();
            this.ntbConversionFactor = new System.Windows.Forms.NumericUpDown();
            this.label50 = new System.Windows.Forms.Label();
            this.pnlPsvFactor = new System.Windows.Forms.Panel();
            this.pbxPhi = new System.Windows.Forms.PictureBox();
            this.pnlUsePsv = new System.Windows.Forms.Panel();
            this.lblPhi = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.lblConc = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.ntbPsv = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.ntbFactor = new System.Windows.Forms.NumericUpDown();
            this.rdbUseFactor = new System.Windows.Forms.RadioButton();
            this.rdbUsePsv = new System.Windows.Forms.RadioButton();
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.btnAirFileClear = new System.Windows.Forms.Button();
            this.btnAirFileBrowse = new System.Windows.Forms.Button();
            this.dgvAirFile = new System.Windows.Forms.DataGridView();
            this.clAirId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clAirFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSampleFileClear = new System.Windows.Forms.Button();
            this.btnSampleFileBrowse = new System.Windows.Forms.Button();
            this.dgvSampleFile = new System.Windows.Forms.DataGridView();
            this.clId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnBackgroundFileClear = new System.Windows.Forms.Button();
            this.btnBackgroundFileBrowse = new System.Windows.Forms.Button();
            this.dgvBackgroundFile = new System.Windows.Forms.DataGridView();
            this.clBkId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clBkUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clBkFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clBkConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clBkMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCellFileClear = new System.Windows.Forms.Button();
            this.btnCellFileBrowse = new System.Windows.Forms.Button();
            this.dgvCellFile = new System.Windows.Forms.DataGridView();
            this.clCellId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clCellUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clCellFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clCellConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clCellMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCategoryFile = new System.Windows.Forms.Panel();
            this.btnAverage = new System.Windows.Forms.Button();
            this.btnCategoryDelete = new System.Windows.Forms.Button();
            this.btnCategoryClear = new System.Windows.Forms.Button();
            this.dgvCategory = new System.Windows.Forms.DataGridView();
            this.dgSub2ColCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSub2ColFileBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgSub2ColFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSub2ColCounter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgSub2ColAveI0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSub2ColAveI1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSub2ColAveI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgSub2ColTransmittance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblImageFileNum = new System.Windows.Forms.Label();
            this.lstImageFile = new System.Windows.Forms.ListBox();
            this.label73 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.btnOutputBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.ttpCounterFile = new System.Windows.Forms.ToolTip(this.components);
            this.dgvImageEiger = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAllAve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIndiv)).BeginInit();
            this.grpCounter.SuspendLayout();
            this.pnlCf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).BeginInit();
            this.pnlPsvFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPhi)).BeginInit();
            this.pnlUsePsv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPsv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbFactor)).BeginInit();
            this.grpFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAirFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackgroundFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCellFile)).BeginInit();
            this.pnlCategoryFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).BeginInit();
            this.pnlOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSubtract
            // 
            this.btnSubtract.Location = new System.Drawing.Point(756, 576);
            this.btnSubtract.Name = "btnSubtract";
            this.btnSubtract.Size = new System.Drawing.Size(75, 23);
            this.btnSubtract.TabIndex = 82;
            this.btnSubtract.Text = "Subtract";
            this.btnSubtract.UseVisualStyleBackColor = true;
            // 
            // grpBase
            // 
            this.grpBase.Controls.Add(this.label3);
            this.grpBase.Controls.Add(this.label2);
            this.grpBase.Controls.Add(this.pbxAllAve);
            this.grpBase.Controls.Add(this.pbxIndiv);
            this.grpBase.Controls.Add(this.grpCounter);
            this.grpBase.Controls.Add(this.pnlCf);
            this.grpBase.Controls.Add(this.pnlPsvFactor);
            this.grpBase.Controls.Add(this.grpFile);
            this.grpBase.Controls.Add(this.pnlCategoryFile);
            this.grpBase.Controls.Add(this.label69);
            this.grpBase.Controls.Add(this.pnlOutput);
            this.grpBase.Location = new System.Drawing.Point(7, 0);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(845, 570);
            this.grpBase.TabIndex = 81;
            this.grpBase.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(671, 488);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 12);
            this.label3.TabIndex = 128;
            this.label3.Text = "AllAverage";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(592, 488);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 127;
            this.label2.Text = "Indivisual";
            // 
            // pbxAllAve
            // 
            this.pbxAllAve.Location = new System.Drawing.Point(656, 488);
            this.pbxAllAve.Name = "pbxAllAve";
            this.pbxAllAve.Size = new System.Drawing.Size(11, 11);
            this.pbxAllAve.TabIndex = 126;
            this.pbxAllAve.TabStop = false;
            // 
            // pbxIndiv
            // 
            this.pbxIndiv.Location = new System.Drawing.Point(577, 488);
            this.pbxIndiv.Name = "pbxIndiv";
            this.pbxIndiv.Size = new System.Drawing.Size(11, 11);
            this.pbxIndiv.TabIndex = 125;
            this.pbxIndiv.TabStop = false;
            // 
            // grpCounter
            // 
            this.grpCounter.Controls.Add(this.lblCounterFileNum);
            this.grpCounter.Controls.Add(this.btnCounterFile);
            this.grpCounter.Controls.Add(this.cmbColI1);
            this.grpCounter.Controls.Add(this.label76);
            this.grpCounter.Controls.Add(this.cmbColI0);
            this.grpCounter.Controls.Add(this.label75);
            this.grpCounter.Controls.Add(this.cmbFacility);
            this.grpCounter.Controls.Add(this.label74);
            this.grpCounter.Location = new System.Drawing.Point(6, 37);
            this.grpCounter.Name = "grpCounter";
            this.grpCounter.Size = new System.Drawing.Size(820, 38);
            this.grpCounter.TabIndex = 102;
            this.grpCounter.TabStop = false;
            this.grpCounter.Text = "Counter file";
            // 
            // lblCounterFileNum
            // 
            this.lblCounterFileNum.AutoSize = true;
            this.lblCounterFileNum.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblCounterFileNum.Location = new System.Drawing.Point(254, 17);
            this.lblCounterFileNum.Name = "lblCounterFileNum";
            this.lblCounterFileNum.Size = new System.Drawing.Size(38, 12);
            this.lblCounterFileNum.TabIndex = 112;
            this.lblCounterFileNum.Text = "I0 cnt.:";
            // 
            // btnCounterFile
            // 
            this.btnCounterFile.Location = new System.Drawing.Point(149, 11);
            this.btnCounterFile.Name = "btnCounterFile";
            this.btnCounterFile.Size = new System.Drawing.Size(105, 23);
            this.btnCounterFile.TabIndex = 111;
            this.btnCounterFile.Text = "CounterFile entry";
            this.btnCounterFile.UseVisualStyleBackColor = true;
            // 
            // cmbColI1
            // 
            this.cmbColI1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI1.FormattingEnabled = true;
            this.cmbColI1.Location = new System.Drawing.Point(456, 13);
            this.cmbColI1.Name = "cmbColI1";
            this.cmbColI1.Size = new System.Drawing.Size(75, 20);
            this.cmbColI1.TabIndex = 110;
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(415, 17);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(38, 12);
            this.label76.TabIndex = 109;
            this.label76.Text = "I1 cnt.:";
            // 
            // cmbColI0
            // 
            this.cmbColI0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI0.FormattingEnabled = true;
            this.cmbColI0.Location = new System.Drawing.Point(337, 13);
            this.cmbColI0.Name = "cmbColI0";
            this.cmbColI0.Size = new System.Drawing.Size(75, 20);
            this.cmbColI0.TabIndex = 108;
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(296, 17);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(38, 12);
            this.label75.TabIndex = 107;
            this.label75.Text = "I0 cnt.:";
            // 
            // cmbFacility
            // 
            this.cmbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFacility.FormattingEnabled = true;
            this.cmbFacility.Location = new System.Drawing.Point(51, 13);
            this.cmbFacility.Name = "cmbFacility";
            this.cmbFacility.Size = new System.Drawing.Size(95, 20);
            this.cmbFacility.TabIndex = 106;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(3, 17);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(45, 12);
            this.label74.TabIndex = 105;
            this.label74.Text = "Facility:";
            // 
            // pnlCf
            // 
            this.pnlCf.Controls.Add(this.lblConversionFactorFlg);
            this.pnlCf.Controls.Add(this.ntbConversionFactor);
            this.pnlCf.Controls.Add(this.label50);
            this.pnlCf.Location = new System.Drawing.Point(6, 485);
            this.pnlCf.Name = "pnlCf";
            this.pnlCf.Size = new System.Drawing.Size(373, 25);
            this.pnlCf.TabIndex = 100;
            // 
            // lblConversionFactorFlg
            // 
            this.lblConversionFactorFlg.AutoSize = true;
            this.lblConversionFactorFlg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblConversionFactorFlg.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblConversionFactorFlg.Location = new System.Drawing.Point(239, 7);
            this.lblConversionFactorFlg.Name = "lblConversionFactorFlg";
            this.lblConversionFactorFlg.Size = new System.Drawing.Size(129, 12);
            this.lblConversionFactorFlg.TabIndex = 102;
            this.lblConversionFactorFlg.Text = "Water/GlassyCarbon";
            // 
            // ntbConversionFactor
            // 
            this.ntbConversionFactor.DecimalPlaces = 7;
            this.ntbConversionFactor.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ntbConversionFactor.Location = new System.Drawing.Point(141, 3);
            this.ntbConversionFactor.Name = "ntbConversionFactor";
            this.ntbConversionFactor.Size = new System.Drawing.Size(90, 19);
            this.ntbConversionFactor.TabIndex = 101;
            this.ntbConversionFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(2, 7);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(136, 12);
            this.label50.TabIndex = 100;
            this.label50.Text = "Conversion Factor (CF) =";
            // 
            // pnlPsvFactor
            // 
            this.pnlPsvFactor.Controls.Add(this.pbxPhi);
            this.pnlPsvFactor.Controls.Add(this.pnlUsePsv);
            this.pnlPsvFactor.Controls.Add(this.ntbFactor);
            this.pnlPsvFactor.Controls.Add(this.rdbUseFactor);
            this.pnlPsvFactor.Controls.Add(this.rdbUsePsv);
            this.pnlPsvFactor.Location = new System.Drawing.Point(6, 511);
            this.pnlPsvFactor.Name = "pnlPsvFactor";
            this.pnlPsvFactor.Size = new System.Drawing.Size(820, 55);
            this.pnlPsvFactor.TabIndex = 78;
            // 
            // pbxPhi
            // 
            this.pbxPhi.Image = global::SAngler.Properties.Resources.phi;
            this.pbxPhi.Location = new System.Drawing.Point(8, 8);
            this.pbxPhi.Name = "pbxPhi";
            this.pbxPhi.Size = new System.Drawing.Size(16, 13);
            this.pbxPhi.TabIndex = 83;
            this.pbxPhi.TabStop = false;
            // 
            // pnlUsePsv
            // 
            this.pnlUsePsv.Controls.Add(this.lblPhi);
            this.pnlUsePsv.Controls.Add(this.label77);
            this.pnlUsePsv.Controls.Add(this.lblConc);
            this.pnlUsePsv.Controls.Add(this.label30);
            this.pnlUsePsv.Controls.Add(this.ntbPsv);
            this.pnlUsePsv.Controls.Add(this.label8);
            this.pnlUsePsv.Location = new System.Drawing.Point(114, 4);
            this.pnlUsePsv.Name = "pnlUsePsv";
            this.pnlUsePsv.Size = new System.Drawing.Size(426, 23);
            this.pnlUsePsv.TabIndex = 82;
            // 
            // lblPhi
            // 
            this.lblPhi.AutoSize = true;
            this.lblPhi.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblPhi.Location = new System.Drawing.Point(373, 6);
            this.lblPhi.Name = "lblPhi";
            this.lblPhi.Size = new System.Drawing.Size(35, 12);
            this.lblPhi.TabIndex = 90;
            this.lblPhi.Text = "99999";
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(3, 6);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(143, 12);
            this.label77.TabIndex = 89;
            this.label77.Text = "1 - ( Conc. * PSV / 1000 )";
            // 
            // lblConc
            // 
            this.lblConc.AutoSize = true;
            this.lblConc.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblConc.Location = new System.Drawing.Point(196, 6);
            this.lblConc.Name = "lblConc";
            this.lblConc.Size = new System.Drawing.Size(35, 12);
            this.lblConc.TabIndex = 88;
            this.lblConc.Text = "99999";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(245, 6);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(29, 12);
            this.label30.TabIndex = 86;
            this.label30.Text = "PSV:";
            // 
            // ntbPsv
            // 
            this.ntbPsv.Location = new System.Drawing.Point(278, 2);
            this.ntbPsv.Name = "ntbPsv";
            this.ntbPsv.Size = new System.Drawing.Size(80, 19);
            this.ntbPsv.TabIndex = 85;
            this.ntbPsv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(158, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 12);
            this.label8.TabIndex = 84;
            this.label8.Text = "Conc.:";
            // 
            // ntbFactor
            // 
            this.ntbFactor.Location = new System.Drawing.Point(116, 30);
            this.ntbFactor.Name = "ntbFactor";
            this.ntbFactor.Size = new System.Drawing.Size(80, 19);
            this.ntbFactor.TabIndex = 81;
            this.ntbFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rdbUseFactor
            // 
            this.rdbUseFactor.AutoSize = true;
            this.rdbUseFactor.Location = new System.Drawing.Point(32, 32);
            this.rdbUseFactor.Name = "rdbUseFactor";
            this.rdbUseFactor.Size = new System.Drawing.Size(80, 16);
            this.rdbUseFactor.TabIndex = 80;
            this.rdbUseFactor.TabStop = true;
            this.rdbUseFactor.Text = "Use Factor";
            this.rdbUseFactor.UseVisualStyleBackColor = true;
            // 
            // rdbUsePsv
            // 
            this.rdbUsePsv.AutoSize = true;
            this.rdbUsePsv.Location = new System.Drawing.Point(32, 7);
            this.rdbUsePsv.Name = "rdbUsePsv";
            this.rdbUsePsv.Size = new System.Drawing.Size(69, 16);
            this.rdbUsePsv.TabIndex = 78;
            this.rdbUsePsv.TabStop = true;
            this.rdbUsePsv.Text = "Use PSV";
            this.rdbUsePsv.UseVisualStyleBackColor = true;
            // 
            // grpFile
            // 
            this.grpFile.Controls.Add(this.btnAirFileClear);
            this.grpFile.Controls.Add(this.btnAirFileBrowse);
            this.grpFile.Controls.Add(this.dgvAirFile);
            this.grpFile.Controls.Add(this.btnSampleFileClear);
            this.grpFile.Controls.Add(this.btnSampleFileBrowse);
            this.grpFile.Controls.Add(this.dgvSampleFile);
            this.grpFile.Controls.Add(this.btnBackgroundFileClear);
            this.grpFile.Controls.Add(this.btnBackgroundFileBrowse);
            this.grpFile.Controls.Add(this.dgvBackgroundFile);
            this.grpFile.Controls.Add(this.btnCellFileClear);
            this.grpFile.Controls.Add(this.btnCellFileBrowse);
            this.grpFile.Controls.Add(this.dgvCellFile);
            this.grpFile.Location = new System.Drawing.Point(7, 285);
            this.grpFile.Name = "grpFile";
            this.grpFile.Size = new System.Drawing.Size(819, 200);
            this.grpFile.TabIndex = 76;
            this.grpFile.TabStop = false;
            // 
            // btnAirFileClear
            // 
            this.btnAirFileClear.Location = new System.Drawing.Point(740, 36);
            this.btnAirFileClear.Name = "btnAirFileClear";
            this.btnAirFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnAirFileClear.TabIndex = 76;
            this.btnAirFileClear.Text = "Clear";
            this.btnAirFileClear.UseVisualStyleBackColor = true;
            // 
            // btnAirFileBrowse
            // 
            this.btnAirFileBrowse.Location = new System.Drawing.Point(740, 13);
            this.btnAirFileBrowse.Name = "btnAirFileBrowse";
            this.btnAirFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnAirFileBrowse.TabIndex = 75;
            this.btnAirFileBrowse.Text = "Browse";
            this.btnAirFileBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvAirFile
            // 
            this.dgvAirFile.AllowDrop = true;
            this.dgvAirFile.AllowUserToAddRows = false;
            this.dgvAirFile.AllowUserToDeleteRows = false;
            this.dgvAirFile.AllowUserToResizeRows = false;
            this.dgvAirFile.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvAirFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvAirFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAirFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvAirFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAirFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clAirId,
            this.clAirUnit,
            this.clAirFile,
            this.clAirConc,
            this.clAirMulti});
            this.dgvAirFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvAirFile.Location = new System.Drawing.Point(7, 13);
            this.dgvAirFile.MultiSelect = false;
            this.dgvAirFile.Name = "dgvAirFile";
            this.dgvAirFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvAirFile.RowHeadersVisible = false;
            this.dgvAirFile.RowTemplate.Height = 21;
            this.dgvAirFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvAirFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAirFile.Size = new System.Drawing.Size(720, 42);
            this.dgvAirFile.TabIndex = 74;
            // 
            // clAirId
            // 
            this.clAirId.HeaderText = "Id";
            this.clAirId.Name = "clAirId";
            this.clAirId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clAirId.Visible = false;
            // 
            // clAirUnit
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirUnit.DefaultCellStyle = dataGridViewCellStyle9;
            this.clAirUnit.HeaderText = "";
            this.clAirUnit.Name = "clAirUnit";
            this.clAirUnit.ReadOnly = true;
            this.clAirUnit.Width = 30;
            // 
            // clAirFile
            // 
            this.clAirFile.HeaderText = "Air file";
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirFile.DefaultCellStyle = dataGridViewCellStyle10;
            this.clAirFile.Name = "clAirFile";
            this.clAirFile.ReadOnly = true;
            this.clAirFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clAirFile.Width = 487;
            // 
            // clAirConc
            // 
            this.clAirConc.HeaderText = "Conc.";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.NullValue = DEF_STR;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirConc.DefaultCellStyle = dataGridViewCellStyle11;
            this.clAirConc.Name = "clAirConc";
            this.clAirConc.ReadOnly = true;
            this.clAirConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clAirMulti
            // 
            this.clAirMulti.HeaderText = "Multi.";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "N5";
            dataGridViewCellStyle12.NullValue = "0";
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.Black;
            this.clAirMulti.DefaultCellStyle = dataGridViewCellStyle12;
            this.clAirMulti.Name = "clAirMulti";
            this.clAirMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSampleFileClear
            // 
            this.btnSampleFileClear.Location = new System.Drawing.Point(740, 174);
            this.btnSampleFileClear.Name = "btnSampleFileClear";
            this.btnSampleFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnSampleFileClear.TabIndex = 73;
            this.btnSampleFileClear.Text = "Clear";
            this.btnSampleFileClear.UseVisualStyleBackColor = true;
            // 
            // btnSampleFileBrowse
            // 
            this.btnSampleFileBrowse.Location = new System.Drawing.Point(740, 151);
            this.btnSampleFileBrowse.Name = "btnSampleFileBrowse";
            this.btnSampleFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnSampleFileBrowse.TabIndex = 72;
            this.btnSampleFileBrowse.Text = "Browse";
            this.btnSampleFileBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvSampleFile
            // 
            this.dgvSampleFile.AllowDrop = true;
            this.dgvSampleFile.AllowUserToAddRows = false;
            this.dgvSampleFile.AllowUserToDeleteRows = false;
            this.dgvSampleFile.AllowUserToResizeRows = false;
            this.dgvSampleFile.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSampleFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSampleFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSampleFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvSampleFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSampleFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clId,
            this.clUnit,
            this.clFile,
            this.clConc,
            this.clMulti});
            this.dgvSampleFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvSampleFile.Location = new System.Drawing.Point(7, 151);
            this.dgvSampleFile.MultiSelect = false;
            this.dgvSampleFile.Name = "dgvSampleFile";
            this.dgvSampleFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSampleFile.RowHeadersVisible = false;
            this.dgvSampleFile.RowTemplate.Height = 21;
            this.dgvSampleFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvSampleFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvSampleFile.Size = new System.Drawing.Size(720, 42);
            this.dgvSampleFile.TabIndex = 71;
            // 
            // clId
            // 
            this.clId.HeaderText = "Id";
            this.clId.Name = "clId";
            this.clId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clId.Visible = false;
            // 
            // clUnit
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle7.NullValue")));
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clUnit.DefaultCellStyle = dataGridViewCellStyle14;
            this.clUnit.HeaderText = "";
            this.clUnit.Name = "clUnit";
            this.clUnit.ReadOnly = true;
            this.clUnit.Width = 30;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "Sample file";
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clFile.DefaultCellStyle = dataGridViewCellStyle15;
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFile.Width = 487;
            // 
            // clConc
            // 
            this.clConc.HeaderText = "Conc.";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "N3";
            dataGridViewCellStyle16.NullValue = "0";
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clConc.DefaultCellStyle = dataGridViewCellStyle16;
            this.clConc.Name = "clConc";
            this.clConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clMulti
            // 
            this.clMulti.HeaderText = "Multi.";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "N3";
            dataGridViewCellStyle17.NullValue = "0";
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.Color.Black;
            this.clMulti.DefaultCellStyle = dataGridViewCellStyle17;
            this.clMulti.Name = "clMulti";
            this.clMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnBackgroundFileClear
            // 
            this.btnBackgroundFileClear.Location = new System.Drawing.Point(740, 128);
            this.btnBackgroundFileClear.Name = "btnBackgroundFileClear";
            this.btnBackgroundFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnBackgroundFileClear.TabIndex = 70;
            this.btnBackgroundFileClear.Text = "Clear";
            this.btnBackgroundFileClear.UseVisualStyleBackColor = true;
            // 
            // btnBackgroundFileBrowse
            // 
            this.btnBackgroundFileBrowse.Location = new System.Drawing.Point(740, 105);
            this.btnBackgroundFileBrowse.Name = "btnBackgroundFileBrowse";
            this.btnBackgroundFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnBackgroundFileBrowse.TabIndex = 69;
            this.btnBackgroundFileBrowse.Text = "Browse";
            this.btnBackgroundFileBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvBackgroundFile
            // 
            this.dgvBackgroundFile.AllowDrop = true;
            this.dgvBackgroundFile.AllowUserToAddRows = false;
            this.dgvBackgroundFile.AllowUserToDeleteRows = false;
            this.dgvBackgroundFile.AllowUserToResizeRows = false;
            this.dgvBackgroundFile.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBackgroundFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvBackgroundFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBackgroundFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvBackgroundFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackgroundFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clBkId,
            this.clBkUnit,
            this.clBkFile,
            this.clBkConc,
            this.clBkMulti});
            this.dgvBackgroundFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvBackgroundFile.Location = new System.Drawing.Point(7, 105);
            this.dgvBackgroundFile.MultiSelect = false;
            this.dgvBackgroundFile.Name = "dgvBackgroundFile";
            this.dgvBackgroundFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvBackgroundFile.RowHeadersVisible = false;
            this.dgvBackgroundFile.RowTemplate.Height = 21;
            this.dgvBackgroundFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvBackgroundFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvBackgroundFile.Size = new System.Drawing.Size(720, 42);
            this.dgvBackgroundFile.TabIndex = 68;
            // 
            // clBkId
            // 
            this.clBkId.HeaderText = "Id";
            this.clBkId.Name = "clBkId";
            this.clBkId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clBkId.Visible = false;
            // 
            // clBkUnit
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle12.NullValue")));
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkUnit.DefaultCellStyle = dataGridViewCellStyle19;
            this.clBkUnit.HeaderText = "";
            this.clBkUnit.Name = "clBkUnit";
            this.clBkUnit.ReadOnly = true;
            this.clBkUnit.Width = 30;
            // 
            // clBkFile
            // 
            this.clBkFile.HeaderText = "Background file";
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkFile.DefaultCellStyle = dataGridViewCellStyle20;
            this.clBkFile.Name = "clBkFile";
            this.clBkFile.ReadOnly = true;
            this.clBkFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clBkFile.Width = 487;
            // 
            // clBkConc
            // 
            this.clBkConc.HeaderText = "Conc.";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.NullValue = DEF_STR;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkConc.DefaultCellStyle = dataGridViewCellStyle21;
            this.clBkConc.Name = "clBkConc";
            this.clBkConc.ReadOnly = true;
            this.clBkConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clBkMulti
            // 
            this.clBkMulti.HeaderText = "Multi.";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "N5";
            dataGridViewCellStyle22.NullValue = "0";
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.Color.Black;
            this.clBkMulti.DefaultCellStyle = dataGridViewCellStyle22;
            this.clBkMulti.Name = "clBkMulti";
            this.clBkMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnCellFileClear
            // 
            this.btnCellFileClear.Location = new System.Drawing.Point(740, 82);
            this.btnCellFileClear.Name = "btnCellFileClear";
            this.btnCellFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnCellFileClear.TabIndex = 67;
            this.btnCellFileClear.Text = "Clear";
            this.btnCellFileClear.UseVisualStyleBackColor = true;
            // 
            // btnCellFileBrowse
            // 
            this.btnCellFileBrowse.Location = new System.Drawing.Point(740, 59);
            this.btnCellFileBrowse.Name = "btnCellFileBrowse";
            this.btnCellFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnCellFileBrowse.TabIndex = 66;
            this.btnCellFileBrowse.Text = "Browse";
            this.btnCellFileBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvCellFile
            // 
            this.dgvCellFile.AllowDrop = true;
            this.dgvCellFile.AllowUserToAddRows = false;
            this.dgvCellFile.AllowUserToDeleteRows = false;
            this.dgvCellFile.AllowUserToResizeRows = false;
            this.dgvCellFile.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCellFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvCellFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCellFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dgvCellFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCellFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clCellId,
            this.clCellUnit,
            this.clCellFile,
            this.clCellConc,
            this.clCellMulti});
            this.dgvCellFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCellFile.Location = new System.Drawing.Point(7, 59);
            this.dgvCellFile.MultiSelect = false;
            this.dgvCellFile.Name = "dgvCellFile";
            this.dgvCellFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvCellFile.RowHeadersVisible = false;
            this.dgvCellFile.RowTemplate.Height = 21;
            this.dgvCellFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvCellFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCellFile.Size = new System.Drawing.Size(720, 42);
            this.dgvCellFile.TabIndex = 65;
            // 
            // clCellId
            // 
            this.clCellId.HeaderText = "Id";
            this.clCellId.Name = "clCellId";
            this.clCellId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clCellId.Visible = false;
            // 
            // clCellUnit
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle24.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle17.NullValue")));
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellUnit.DefaultCellStyle = dataGridViewCellStyle24;
            this.clCellUnit.HeaderText = "";
            this.clCellUnit.Name = "clCellUnit";
            this.clCellUnit.ReadOnly = true;
            this.clCellUnit.Width = 30;
            // 
            // clCellFile
            // 
            this.clCellFile.HeaderText = "Cell file";
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellFile.DefaultCellStyle = dataGridViewCellStyle25;
            this.clCellFile.Name = "clCellFile";
            this.clCellFile.ReadOnly = true;
            this.clCellFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clCellFile.Width = 487;
            // 
            // clCellConc
            // 
            this.clCellConc.HeaderText = "Conc.";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle26.NullValue = DEF_STR;
            dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellConc.DefaultCellStyle = dataGridViewCellStyle26;
            this.clCellConc.Name = "clCellConc";
            this.clCellConc.ReadOnly = true;
            this.clCellConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clCellMulti
            // 
            this.clCellMulti.HeaderText = "Multi.";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "N5";
            dataGridViewCellStyle27.NullValue = "0";
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.Color.Black;
            this.clCellMulti.DefaultCellStyle = dataGridViewCellStyle27;
            this.clCellMulti.Name = "clCellMulti";
            this.clCellMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // pnlCategoryFile
            // 
            this.pnlCategoryFile.Controls.Add(this.dgvImageEiger);
            this.pnlCategoryFile.Controls.Add(this.btnAverage);
            this.pnlCategoryFile.Controls.Add(this.btnCategoryDelete);
            this.pnlCategoryFile.Controls.Add(this.btnCategoryClear);
            this.pnlCategoryFile.Controls.Add(this.dgvCategory);
            this.pnlCategoryFile.Controls.Add(this.lblImageFileNum);
            this.pnlCategoryFile.Controls.Add(this.lstImageFile);
            this.pnlCategoryFile.Controls.Add(this.label73);
            this.pnlCategoryFile.Location = new System.Drawing.Point(6, 74);
            this.pnlCategoryFile.Name = "pnlCategoryFile";
            this.pnlCategoryFile.Size = new System.Drawing.Size(798, 212);
            this.pnlCategoryFile.TabIndex = 75;
            // 
            // btnAverage
            // 
            this.btnAverage.Location = new System.Drawing.Point(685, 91);
            this.btnAverage.Name = "btnAverage";
            this.btnAverage.Size = new System.Drawing.Size(55, 23);
            this.btnAverage.TabIndex = 87;
            this.btnAverage.Text = "Average";
            this.btnAverage.UseVisualStyleBackColor = true;
            // 
            // btnCategoryDelete
            // 
            this.btnCategoryDelete.Location = new System.Drawing.Point(685, 44);
            this.btnCategoryDelete.Name = "btnCategoryDelete";
            this.btnCategoryDelete.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryDelete.TabIndex = 82;
            this.btnCategoryDelete.Text = "Detele";
            this.btnCategoryDelete.UseVisualStyleBackColor = true;
            // 
            // btnCategoryClear
            // 
            this.btnCategoryClear.Location = new System.Drawing.Point(685, 21);
            this.btnCategoryClear.Name = "btnCategoryClear";
            this.btnCategoryClear.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryClear.TabIndex = 81;
            this.btnCategoryClear.Text = "Clear";
            this.btnCategoryClear.UseVisualStyleBackColor = true;
            // 
            // dgvCategory
            // 
            this.dgvCategory.AllowUserToAddRows = false;
            this.dgvCategory.AllowUserToDeleteRows = false;
            this.dgvCategory.AllowUserToResizeRows = false;
            this.dgvCategory.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCategory.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvCategory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle28.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle28.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle28.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle28.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle28.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle28.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCategory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle28;
            this.dgvCategory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgSub2ColCategory,
            this.dgSub2ColFileBtn,
            this.dgSub2ColFile,
            this.dgSub2ColCounter,
            this.dgSub2ColAveI0,
            this.dgSub2ColAveI1,
            this.dgSub2ColAveI,
            this.dgSub2ColTransmittance});
            this.dgvCategory.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCategory.Location = new System.Drawing.Point(4, 2);
            this.dgvCategory.MultiSelect = false;
            this.dgvCategory.Name = "dgvCategory";
            this.dgvCategory.RowHeadersVisible = false;
            this.dgvCategory.RowHeadersWidth = 35;
            this.dgvCategory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCategory.RowTemplate.Height = 21;
            this.dgvCategory.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvCategory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.Size = new System.Drawing.Size(675, 143);
            this.dgvCategory.TabIndex = 80;
            // 
            // dgSub2ColCategory
            // 
            this.dgSub2ColCategory.HeaderText = "Type";
            this.dgSub2ColCategory.Name = "dgSub2ColCategory";
            this.dgSub2ColCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColCategory.Width = 65;
            // 
            // dgSub2ColFileBtn
            // 
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Control;
            this.dgSub2ColFileBtn.DefaultCellStyle = dataGridViewCellStyle29;
            this.dgSub2ColFileBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dgSub2ColFileBtn.HeaderText = "File";
            this.dgSub2ColFileBtn.Name = "dgSub2ColFileBtn";
            this.dgSub2ColFileBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgSub2ColFileBtn.Width = 70;
            // 
            // dgSub2ColFile
            // 
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgSub2ColFile.DefaultCellStyle = dataGridViewCellStyle30;
            this.dgSub2ColFile.HeaderText = "Num";
            this.dgSub2ColFile.Name = "dgSub2ColFile";
            this.dgSub2ColFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColFile.Width = 70;
            // 
            // dgSub2ColCounter
            // 
            dataGridViewCellStyle31.BackColor = System.Drawing.Color.White;
            this.dgSub2ColCounter.DefaultCellStyle = dataGridViewCellStyle31;
            this.dgSub2ColCounter.HeaderText = "Counter file";
            this.dgSub2ColCounter.Name = "dgSub2ColCounter";
            // 
            // dgSub2ColAveI0
            // 
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgSub2ColAveI0.DefaultCellStyle = dataGridViewCellStyle32;
            this.dgSub2ColAveI0.HeaderText = "I0";
            this.dgSub2ColAveI0.Name = "dgSub2ColAveI0";
            this.dgSub2ColAveI0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColAveI0.Width = 85;
            // 
            // dgSub2ColAveI1
            // 
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgSub2ColAveI1.DefaultCellStyle = dataGridViewCellStyle33;
            this.dgSub2ColAveI1.HeaderText = "I1";
            this.dgSub2ColAveI1.Name = "dgSub2ColAveI1";
            this.dgSub2ColAveI1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColAveI1.Width = 85;
            // 
            // dgSub2ColAveI
            // 
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgSub2ColAveI.DefaultCellStyle = dataGridViewCellStyle34;
            this.dgSub2ColAveI.HeaderText = "I1/I0";
            this.dgSub2ColAveI.Name = "dgSub2ColAveI";
            this.dgSub2ColAveI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColAveI.Width = 90;
            // 
            // dgSub2ColTransmittance
            // 
            this.dgSub2ColTransmittance.HeaderText = "Transmittance";
            this.dgSub2ColTransmittance.Name = "dgSub2ColTransmittance";
            this.dgSub2ColTransmittance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgSub2ColTransmittance.Width = 107;
            // 
            // lblImageFileNum
            // 
            this.lblImageFileNum.AutoSize = true;
            this.lblImageFileNum.Location = new System.Drawing.Point(690, 133);
            this.lblImageFileNum.Name = "lblImageFileNum";
            this.lblImageFileNum.Size = new System.Drawing.Size(50, 12);
            this.lblImageFileNum.TabIndex = 79;
            this.lblImageFileNum.Text = "NN Files";
            // 
            // lstImageFile
            // 
            this.lstImageFile.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstImageFile.FormattingEnabled = true;
            this.lstImageFile.HorizontalScrollbar = true;
            this.lstImageFile.ItemHeight = 12;
            this.lstImageFile.Location = new System.Drawing.Point(29, 148);
            this.lstImageFile.Name = "lstImageFile";
            this.lstImageFile.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstImageFile.Size = new System.Drawing.Size(714, 52);
            this.lstImageFile.TabIndex = 78;
            this.lstImageFile.TabStop = false;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(3, 148);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(26, 12);
            this.label73.TabIndex = 76;
            this.label73.Text = "File:";
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(6, 19);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(41, 12);
            this.label69.TabIndex = 54;
            this.label69.Text = "Output:";
            // 
            // pnlOutput
            // 
            this.pnlOutput.Controls.Add(this.btnOutputBrowse);
            this.pnlOutput.Controls.Add(this.txtOutput);
            this.pnlOutput.Location = new System.Drawing.Point(50, 13);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Size = new System.Drawing.Size(776, 25);
            this.pnlOutput.TabIndex = 52;
            // 
            // btnOutputBrowse
            // 
            this.btnOutputBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnOutputBrowse.Image")));
            this.btnOutputBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnOutputBrowse.Name = "btnOutputBrowse";
            this.btnOutputBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnOutputBrowse.TabIndex = 2;
            this.btnOutputBrowse.UseVisualStyleBackColor = true;
            // 
            // txtOutput
            // 
            this.txtOutput.AllowDrop = true;
            this.txtOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutput.Location = new System.Drawing.Point(3, 3);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(720, 19);
            this.txtOutput.TabIndex = 1;
            // 
            // dgvImageEiger
            // 
            this.dgvImageEiger.AllowUserToAddRows = false;
            this.dgvImageEiger.AllowUserToDeleteRows = false;
            this.dgvImageEiger.AllowUserToResizeRows = false;
            this.dgvImageEiger.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvImageEiger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvImageEiger.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle35.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle35.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageEiger.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle35;
            this.dgvImageEiger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageEiger.ColumnHeadersVisible = false;
            this.dgvImageEiger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgvImageEiger.EnableHeadersVisualStyles = false;
            this.dgvImageEiger.GridColor = System.Drawing.SystemColors.Control;
            this.dgvImageEiger.Location = new System.Drawing.Point(29, 163);
            this.dgvImageEiger.MultiSelect = false;
            this.dgvImageEiger.Name = "dgvImageEiger";
            this.dgvImageEiger.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvImageEiger.RowHeadersVisible = false;
            this.dgvImageEiger.RowTemplate.Height = 21;
            this.dgvImageEiger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImageEiger.Size = new System.Drawing.Size(714, 61);
            this.dgvImageEiger.TabIndex = 93;
            this.dgvImageEiger.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle36;
            this.dataGridViewTextBoxColumn1.HeaderText = "File";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 330;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle37;
            this.dataGridViewTextBoxColumn2.HeaderText = "Datalist";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 300;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle38;
            this.dataGridViewTextBoxColumn3.HeaderText = "Num";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 65;
            // 
            // uclSub2Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnSubtract);
            this.Controls.Add(this.grpBase);
            this.Name = "uclSub2Control";
            this.Size = new System.Drawing.Size(978, 653);
            this.grpBase.ResumeLayout(false);
            this.grpBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAllAve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIndiv)).EndInit();
            this.grpCounter.ResumeLayout(false);
            this.grpCounter.PerformLayout();
            this.pnlCf.ResumeLayout(false);
            this.pnlCf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).EndInit();
            this.pnlPsvFactor.ResumeLayout(false);
            this.pnlPsvFactor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPhi)).EndInit();
            this.pnlUsePsv.ResumeLayout(false);
            this.pnlUsePsv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPsv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbFactor)).EndInit();
            this.grpFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAirFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackgroundFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCellFile)).EndInit();
            this.pnlCategoryFile.ResumeLayout(false);
            this.pnlCategoryFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).EndInit();
            this.pnlOutput.ResumeLayout(false);
            this.pnlOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
