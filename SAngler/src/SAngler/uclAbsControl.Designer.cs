using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        /// <summary>
        /// Designer layout; the dgvCategory and lstImageFile/dgvImageEiger heights come from CTRL_
        /// constants.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uclAbsControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grpWaterCalibration = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlWCalibAir = new System.Windows.Forms.Panel();
            this.btnWCalibAirBrowse = new System.Windows.Forms.Button();
            this.txtWCalibAir = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lblWCalibOutputFile = new System.Windows.Forms.Label();
            this.lblAbsOutputHeader = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.pnlWCalibWater = new System.Windows.Forms.Panel();
            this.btnWCalibWaterBrowse = new System.Windows.Forms.Button();
            this.txtWCalibWater = new System.Windows.Forms.TextBox();
            this.pnlWCalibCell = new System.Windows.Forms.Panel();
            this.btnWCalibCellBrowse = new System.Windows.Forms.Button();
            this.txtWCalibCell = new System.Windows.Forms.TextBox();
            this.btnWCalibrationRun = new System.Windows.Forms.Button();
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbNormCol = new System.Windows.Forms.ComboBox();
            this.lblBaseType = new System.Windows.Forms.Label();
            this.lblBaseTypeHeader = new System.Windows.Forms.Label();
            this.pnlBaseWAverage = new System.Windows.Forms.Panel();
            this.cmbSetCol = new System.Windows.Forms.ComboBox();
            this.btnAverageSet = new System.Windows.Forms.Button();
            this.label65 = new System.Windows.Forms.Label();
            this.txtAverage = new System.Windows.Forms.TextBox();
            this.grpCounter = new System.Windows.Forms.GroupBox();
            this.cmbColI1 = new System.Windows.Forms.ComboBox();
            this.label70 = new System.Windows.Forms.Label();
            this.cmbColI0 = new System.Windows.Forms.ComboBox();
            this.label71 = new System.Windows.Forms.Label();
            this.lblCounterFileNum = new System.Windows.Forms.Label();
            this.btnCounterFile = new System.Windows.Forms.Button();
            this.label68 = new System.Windows.Forms.Label();
            this.cmbFacility = new System.Windows.Forms.ComboBox();
            this.btnCategoryDelete = new System.Windows.Forms.Button();
            this.btnCategoryClear = new System.Windows.Forms.Button();
            this.dgvCategory = new System.Windows.Forms.DataGridView();
            this.dgAbsColCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColSetBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgAbsFileNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColCounter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgAbsColI0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColI1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColAveValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColTransmittance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.lblDetector = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.lstImageFile = new System.Windows.Forms.ListBox();
            this.lblFileHeader = new System.Windows.Forms.Label();
            this.grpGcCalibration = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblGcCalibOutputFile = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlGcCalibStd = new System.Windows.Forms.Panel();
            this.btnGcCalibStdBrowse = new System.Windows.Forms.Button();
            this.txtGcCalibStd = new System.Windows.Forms.TextBox();
            this.pnlGcCalibAir = new System.Windows.Forms.Panel();
            this.btnGcCalibAirBrowse = new System.Windows.Forms.Button();
            this.txtGcCalibAir = new System.Windows.Forms.TextBox();
            this.btnGcCalibrationRun = new System.Windows.Forms.Button();
            this.ttpCounterFile = new System.Windows.Forms.ToolTip(this.components);
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.dgvImageEiger = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpWaterCalibration.SuspendLayout();
            this.pnlWCalibAir.SuspendLayout();
            this.pnlWCalibWater.SuspendLayout();
            this.pnlWCalibCell.SuspendLayout();
            this.grpBase.SuspendLayout();
            this.pnlBaseWAverage.SuspendLayout();
            this.grpCounter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).BeginInit();
            this.grpGcCalibration.SuspendLayout();
            this.pnlGcCalibStd.SuspendLayout();
            this.pnlGcCalibAir.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).BeginInit();
            this.SuspendLayout();
            // 
            // grpWaterCalibration
            // 
            this.grpWaterCalibration.BackColor = System.Drawing.Color.Transparent;
            this.grpWaterCalibration.Controls.Add(this.label9);
            this.grpWaterCalibration.Controls.Add(this.pnlWCalibAir);
            this.grpWaterCalibration.Controls.Add(this.label61);
            this.grpWaterCalibration.Controls.Add(this.label29);
            this.grpWaterCalibration.Controls.Add(this.lblWCalibOutputFile);
            this.grpWaterCalibration.Controls.Add(this.lblAbsOutputHeader);
            this.grpWaterCalibration.Controls.Add(this.label64);
            this.grpWaterCalibration.Controls.Add(this.label39);
            this.grpWaterCalibration.Controls.Add(this.pnlWCalibWater);
            this.grpWaterCalibration.Controls.Add(this.pnlWCalibCell);
            this.grpWaterCalibration.Controls.Add(this.btnWCalibrationRun);
            this.grpWaterCalibration.Location = new System.Drawing.Point(7, 412);
            this.grpWaterCalibration.Name = "grpWaterCalibration";
            this.grpWaterCalibration.Size = new System.Drawing.Size(845, 194);
            this.grpWaterCalibration.TabIndex = 5;
            this.grpWaterCalibration.TabStop = false;
            this.grpWaterCalibration.Text = "ABS Calibration";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 33);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(66, 12);
            this.label9.TabIndex = 25;
            this.label9.Text = "Air file[dat]:";
            // 
            // pnlWCalibAir
            // 
            this.pnlWCalibAir.Controls.Add(this.btnWCalibAirBrowse);
            this.pnlWCalibAir.Controls.Add(this.txtWCalibAir);
            this.pnlWCalibAir.Location = new System.Drawing.Point(7, 45);
            this.pnlWCalibAir.Name = "pnlWCalibAir";
            this.pnlWCalibAir.Size = new System.Drawing.Size(785, 25);
            this.pnlWCalibAir.TabIndex = 24;
            // 
            // btnWCalibAirBrowse
            // 
            this.btnWCalibAirBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWCalibAirBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnWCalibAirBrowse.Image")));
            this.btnWCalibAirBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnWCalibAirBrowse.Name = "btnWCalibAirBrowse";
            this.btnWCalibAirBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnWCalibAirBrowse.TabIndex = 2;
            this.btnWCalibAirBrowse.UseVisualStyleBackColor = true;
            // 
            // txtWCalibAir
            // 
            this.txtWCalibAir.AllowDrop = true;
            this.txtWCalibAir.Location = new System.Drawing.Point(3, 3);
            this.txtWCalibAir.Name = "txtWCalibAir";
            this.txtWCalibAir.Size = new System.Drawing.Size(720, 19);
            this.txtWCalibAir.TabIndex = 1;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("MS UI Gothic", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label61.Location = new System.Drawing.Point(397, 20);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(109, 12);
            this.label61.TabIndex = 23;
            this.label61.Text = "* T = Transmittance";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label29.Location = new System.Drawing.Point(19, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(333, 15);
            this.label29.TabIndex = 22;
            this.label29.Text = "I(export) = ( I_water / T_water ) - ( I_cell / T_cell )";
            // 
            // lblWCalibOutputFile
            // 
            this.lblWCalibOutputFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblWCalibOutputFile.Location = new System.Drawing.Point(22, 161);
            this.lblWCalibOutputFile.Name = "lblWCalibOutputFile";
            this.lblWCalibOutputFile.Size = new System.Drawing.Size(439, 26);
            this.lblWCalibOutputFile.TabIndex = 15;
            this.lblWCalibOutputFile.Text = "lblAbsOutputFile";
            // 
            // lblAbsOutputHeader
            // 
            this.lblAbsOutputHeader.AutoSize = true;
            this.lblAbsOutputHeader.Location = new System.Drawing.Point(10, 146);
            this.lblAbsOutputHeader.Name = "lblAbsOutputHeader";
            this.lblAbsOutputHeader.Size = new System.Drawing.Size(67, 12);
            this.lblAbsOutputHeader.TabIndex = 14;
            this.lblAbsOutputHeader.Text = "Output path:";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(4, 108);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(80, 12);
            this.label64.TabIndex = 13;
            this.label64.Text = "Water file[dat]:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(4, 70);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(71, 12);
            this.label39.TabIndex = 12;
            this.label39.Text = "Cell file[dat]:";
            // 
            // pnlWCalibWater
            // 
            this.pnlWCalibWater.Controls.Add(this.btnWCalibWaterBrowse);
            this.pnlWCalibWater.Controls.Add(this.txtWCalibWater);
            this.pnlWCalibWater.Location = new System.Drawing.Point(6, 120);
            this.pnlWCalibWater.Name = "pnlWCalibWater";
            this.pnlWCalibWater.Size = new System.Drawing.Size(785, 25);
            this.pnlWCalibWater.TabIndex = 10;
            // 
            // btnWCalibWaterBrowse
            // 
            this.btnWCalibWaterBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWCalibWaterBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnWCalibWaterBrowse.Image")));
            this.btnWCalibWaterBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnWCalibWaterBrowse.Name = "btnWCalibWaterBrowse";
            this.btnWCalibWaterBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnWCalibWaterBrowse.TabIndex = 2;
            this.btnWCalibWaterBrowse.UseVisualStyleBackColor = true;
            // 
            // txtWCalibWater
            // 
            this.txtWCalibWater.AllowDrop = true;
            this.txtWCalibWater.Location = new System.Drawing.Point(3, 3);
            this.txtWCalibWater.Name = "txtWCalibWater";
            this.txtWCalibWater.Size = new System.Drawing.Size(721, 19);
            this.txtWCalibWater.TabIndex = 1;
            // 
            // pnlWCalibCell
            // 
            this.pnlWCalibCell.Controls.Add(this.btnWCalibCellBrowse);
            this.pnlWCalibCell.Controls.Add(this.txtWCalibCell);
            this.pnlWCalibCell.Location = new System.Drawing.Point(6, 82);
            this.pnlWCalibCell.Name = "pnlWCalibCell";
            this.pnlWCalibCell.Size = new System.Drawing.Size(785, 25);
            this.pnlWCalibCell.TabIndex = 9;
            // 
            // btnWCalibCellBrowse
            // 
            this.btnWCalibCellBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWCalibCellBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnWCalibCellBrowse.Image")));
            this.btnWCalibCellBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnWCalibCellBrowse.Name = "btnWCalibCellBrowse";
            this.btnWCalibCellBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnWCalibCellBrowse.TabIndex = 2;
            this.btnWCalibCellBrowse.UseVisualStyleBackColor = true;
            // 
            // txtWCalibCell
            // 
            this.txtWCalibCell.AllowDrop = true;
            this.txtWCalibCell.Location = new System.Drawing.Point(3, 3);
            this.txtWCalibCell.Name = "txtWCalibCell";
            this.txtWCalibCell.Size = new System.Drawing.Size(721, 19);
            this.txtWCalibCell.TabIndex = 1;
            // 
            // btnWCalibrationRun
            // 
            this.btnWCalibrationRun.Location = new System.Drawing.Point(720, 167);
            this.btnWCalibrationRun.Name = "btnWCalibrationRun";
            this.btnWCalibrationRun.Size = new System.Drawing.Size(75, 23);
            this.btnWCalibrationRun.TabIndex = 1;
            this.btnWCalibrationRun.Text = "Run";
            this.btnWCalibrationRun.UseVisualStyleBackColor = true;
            // 
            // grpBase
            // 
            this.grpBase.BackColor = System.Drawing.Color.Transparent;
            this.grpBase.Controls.Add(this.dgvImageEiger);
            this.grpBase.Controls.Add(this.label3);
            this.grpBase.Controls.Add(this.label1);
            this.grpBase.Controls.Add(this.cmbNormCol);
            this.grpBase.Controls.Add(this.lblBaseType);
            this.grpBase.Controls.Add(this.lblBaseTypeHeader);
            this.grpBase.Controls.Add(this.pnlBaseWAverage);
            this.grpBase.Controls.Add(this.grpCounter);
            this.grpBase.Controls.Add(this.btnCategoryDelete);
            this.grpBase.Controls.Add(this.btnCategoryClear);
            this.grpBase.Controls.Add(this.dgvCategory);
            this.grpBase.Controls.Add(this.lblFileNum);
            this.grpBase.Controls.Add(this.lblDetector);
            this.grpBase.Controls.Add(this.label63);
            this.grpBase.Controls.Add(this.lstImageFile);
            this.grpBase.Controls.Add(this.lblFileHeader);
            this.grpBase.Location = new System.Drawing.Point(7, 7);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(845, 403);
            this.grpBase.TabIndex = 4;
            this.grpBase.TabStop = false;
            this.grpBase.Text = "Average";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(772, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 12);
            this.label3.TabIndex = 102;
            this.label3.Text = "in Ave. tab.";
            this.label3.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(467, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 12);
            this.label1.TabIndex = 101;
            this.label1.Text = "Scattering intensities were normalized by";
            this.label1.Visible = false;
            // 
            // cmbNormCol
            // 
            this.cmbNormCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNormCol.Enabled = false;
            this.cmbNormCol.FormattingEnabled = true;
            this.cmbNormCol.Location = new System.Drawing.Point(689, 25);
            this.cmbNormCol.Name = "cmbNormCol";
            this.cmbNormCol.Size = new System.Drawing.Size(75, 20);
            this.cmbNormCol.TabIndex = CTRL_GC_DGV_HEIGHT;
            this.cmbNormCol.TabStop = false;
            this.cmbNormCol.Visible = false;
            // 
            // lblBaseType
            // 
            this.lblBaseType.AutoSize = true;
            this.lblBaseType.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBaseType.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblBaseType.Location = new System.Drawing.Point(696, 14);
            this.lblBaseType.Name = "lblBaseType";
            this.lblBaseType.Size = new System.Drawing.Size(119, 12);
            this.lblBaseType.TabIndex = 99;
            this.lblBaseType.Text = "Water / GlassyCarbon";
            // 
            // lblBaseTypeHeader
            // 
            this.lblBaseTypeHeader.AutoSize = true;
            this.lblBaseTypeHeader.Location = new System.Drawing.Point(662, 14);
            this.lblBaseTypeHeader.Name = "lblBaseTypeHeader";
            this.lblBaseTypeHeader.Size = new System.Drawing.Size(33, 12);
            this.lblBaseTypeHeader.TabIndex = 98;
            this.lblBaseTypeHeader.Text = "Base:";
            // 
            // pnlBaseWAverage
            // 
            this.pnlBaseWAverage.Controls.Add(this.cmbSetCol);
            this.pnlBaseWAverage.Controls.Add(this.btnAverageSet);
            this.pnlBaseWAverage.Controls.Add(this.label65);
            this.pnlBaseWAverage.Controls.Add(this.txtAverage);
            this.pnlBaseWAverage.Location = new System.Drawing.Point(689, 167);
            this.pnlBaseWAverage.Name = "pnlBaseWAverage";
            this.pnlBaseWAverage.Size = new System.Drawing.Size(353, 27);
            this.pnlBaseWAverage.TabIndex = 96;
            // 
            // cmbSetCol
            // 
            this.cmbSetCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSetCol.FormattingEnabled = true;
            this.cmbSetCol.Location = new System.Drawing.Point(5, 4);
            this.cmbSetCol.Name = "cmbSetCol";
            this.cmbSetCol.Size = new System.Drawing.Size(35, 20);
            this.cmbSetCol.TabIndex = 99;
            // 
            // btnAverageSet
            // 
            this.btnAverageSet.Location = new System.Drawing.Point(291, 4);
            this.btnAverageSet.Name = "btnAverageSet";
            this.btnAverageSet.Size = new System.Drawing.Size(55, 23);
            this.btnAverageSet.TabIndex = 98;
            this.btnAverageSet.Text = "Set";
            this.btnAverageSet.UseVisualStyleBackColor = true;
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label65.Location = new System.Drawing.Point(43, 6);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(129, 14);
            this.label65.TabIndex = 97;
            this.label65.Text = "Average value of [a]:";
            // 
            // txtAverage
            // 
            this.txtAverage.BackColor = System.Drawing.SystemColors.Control;
            this.txtAverage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAverage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtAverage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAverage.Location = new System.Drawing.Point(175, 5);
            this.txtAverage.Name = "txtAverage";
            this.txtAverage.ReadOnly = true;
            this.txtAverage.Size = new System.Drawing.Size(111, 19);
            this.txtAverage.TabIndex = 96;
            this.txtAverage.TabStop = false;
            this.txtAverage.Text = "1234567890123";
            this.txtAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // grpCounter
            // 
            this.grpCounter.Controls.Add(this.cmbColI1);
            this.grpCounter.Controls.Add(this.label70);
            this.grpCounter.Controls.Add(this.cmbColI0);
            this.grpCounter.Controls.Add(this.label71);
            this.grpCounter.Controls.Add(this.lblCounterFileNum);
            this.grpCounter.Controls.Add(this.btnCounterFile);
            this.grpCounter.Controls.Add(this.label68);
            this.grpCounter.Controls.Add(this.cmbFacility);
            this.grpCounter.Location = new System.Drawing.Point(6, 39);
            this.grpCounter.Name = "grpCounter";
            this.grpCounter.Size = new System.Drawing.Size(537, 46);
            this.grpCounter.TabIndex = 77;
            this.grpCounter.TabStop = false;
            this.grpCounter.Text = "Counter file";
            // 
            // cmbColI1
            // 
            this.cmbColI1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI1.FormattingEnabled = true;
            this.cmbColI1.Location = new System.Drawing.Point(456, 16);
            this.cmbColI1.Name = "cmbColI1";
            this.cmbColI1.Size = new System.Drawing.Size(75, 20);
            this.cmbColI1.TabIndex = 96;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(415, 20);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(38, 12);
            this.label70.TabIndex = 95;
            this.label70.Text = "I1 cnt.:";
            // 
            // cmbColI0
            // 
            this.cmbColI0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI0.FormattingEnabled = true;
            this.cmbColI0.Location = new System.Drawing.Point(337, 16);
            this.cmbColI0.Name = "cmbColI0";
            this.cmbColI0.Size = new System.Drawing.Size(75, 20);
            this.cmbColI0.TabIndex = 94;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(296, 20);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(38, 12);
            this.label71.TabIndex = 93;
            this.label71.Text = "I0 cnt.:";
            // 
            // lblCounterFileNum
            // 
            this.lblCounterFileNum.AutoSize = true;
            this.lblCounterFileNum.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCounterFileNum.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblCounterFileNum.Location = new System.Drawing.Point(254, 20);
            this.lblCounterFileNum.Name = "lblCounterFileNum";
            this.lblCounterFileNum.Size = new System.Drawing.Size(40, 12);
            this.lblCounterFileNum.TabIndex = 86;
            this.lblCounterFileNum.Text = "Target:";
            // 
            // btnCounterFile
            // 
            this.btnCounterFile.Location = new System.Drawing.Point(149, 14);
            this.btnCounterFile.Name = "btnCounterFile";
            this.btnCounterFile.Size = new System.Drawing.Size(105, 23);
            this.btnCounterFile.TabIndex = 85;
            this.btnCounterFile.Text = "CounterFile entry";
            this.btnCounterFile.UseVisualStyleBackColor = true;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(3, 20);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(45, 12);
            this.label68.TabIndex = 78;
            this.label68.Text = "Facility:";
            // 
            // cmbFacility
            // 
            this.cmbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFacility.FormattingEnabled = true;
            this.cmbFacility.Location = new System.Drawing.Point(51, 16);
            this.cmbFacility.Name = "cmbFacility";
            this.cmbFacility.Size = new System.Drawing.Size(95, 20);
            this.cmbFacility.TabIndex = 77;
            // 
            // btnCategoryDelete
            // 
            this.btnCategoryDelete.Location = new System.Drawing.Point(685, 138);
            this.btnCategoryDelete.Name = "btnCategoryDelete";
            this.btnCategoryDelete.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryDelete.TabIndex = 66;
            this.btnCategoryDelete.Text = "Detele";
            this.btnCategoryDelete.UseVisualStyleBackColor = true;
            // 
            // btnCategoryClear
            // 
            this.btnCategoryClear.Location = new System.Drawing.Point(685, 115);
            this.btnCategoryClear.Name = "btnCategoryClear";
            this.btnCategoryClear.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryClear.TabIndex = 65;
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
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCategory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvCategory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgAbsColCategory,
            this.dgAbsColSetBtn,
            this.dgAbsFileNum,
            this.dgAbsColCounter,
            this.dgAbsColI0,
            this.dgAbsColI1,
            this.dgAbsColAveValue,
            this.dgAbsColTransmittance});
            this.dgvCategory.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCategory.Location = new System.Drawing.Point(6, 94);
            this.dgvCategory.MultiSelect = false;
            this.dgvCategory.Name = "dgvCategory";
            this.dgvCategory.RowHeadersVisible = false;
            this.dgvCategory.RowHeadersWidth = 35;
            this.dgvCategory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCategory.RowTemplate.Height = 21;
            this.dgvCategory.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvCategory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.Size = new System.Drawing.Size(675, CTRL_WATER_DGV_HEIGHT);
            this.dgvCategory.TabIndex = 63;
            // 
            // dgAbsColCategory
            // 
            this.dgAbsColCategory.HeaderText = "Type";
            this.dgAbsColCategory.Name = "dgAbsColCategory";
            this.dgAbsColCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColCategory.Width = 65;
            // 
            // dgAbsColSetBtn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            this.dgAbsColSetBtn.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgAbsColSetBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dgAbsColSetBtn.HeaderText = "File";
            this.dgAbsColSetBtn.Name = "dgAbsColSetBtn";
            this.dgAbsColSetBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAbsColSetBtn.Width = 70;
            // 
            // dgAbsFileNum
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgAbsFileNum.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgAbsFileNum.HeaderText = "Num";
            this.dgAbsFileNum.Name = "dgAbsFileNum";
            this.dgAbsFileNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsFileNum.Width = 70;
            // 
            // dgAbsColCounter
            // 
            this.dgAbsColCounter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dgAbsColCounter.HeaderText = "Counter file";
            this.dgAbsColCounter.Name = "dgAbsColCounter";
            // 
            // dgAbsColI0
            // 
            this.dgAbsColI0.HeaderText = "I0";
            this.dgAbsColI0.Name = "dgAbsColI0";
            this.dgAbsColI0.ReadOnly = true;
            this.dgAbsColI0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColI0.Width = 85;
            // 
            // dgAbsColI1
            // 
            this.dgAbsColI1.HeaderText = "I1";
            this.dgAbsColI1.Name = "dgAbsColI1";
            this.dgAbsColI1.ReadOnly = true;
            this.dgAbsColI1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColI1.Width = 85;
            // 
            // dgAbsColAveValue
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgAbsColAveValue.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgAbsColAveValue.HeaderText = "I1/I0";
            this.dgAbsColAveValue.Name = "dgAbsColAveValue";
            this.dgAbsColAveValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColAveValue.Width = 90;
            // 
            // dgAbsColTransmittance
            // 
            this.dgAbsColTransmittance.HeaderText = "Transmittance";
            this.dgAbsColTransmittance.Name = "dgAbsColTransmittance";
            this.dgAbsColTransmittance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColTransmittance.Width = 107;
            // 
            // lblFileNum
            // 
            this.lblFileNum.AutoSize = true;
            this.lblFileNum.Location = new System.Drawing.Point(696, 207);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(50, 12);
            this.lblFileNum.TabIndex = 62;
            this.lblFileNum.Text = "NN Files";
            // 
            // lblDetector
            // 
            this.lblDetector.AutoSize = true;
            this.lblDetector.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblDetector.Location = new System.Drawing.Point(90, 17);
            this.lblDetector.Name = "lblDetector";
            this.lblDetector.Size = new System.Drawing.Size(90, 12);
            this.lblDetector.TabIndex = 58;
            this.lblDetector.Text = "lblAbsDetcName";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(4, 17);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(82, 12);
            this.label63.TabIndex = 57;
            this.label63.Text = "Detector name:";
            // 
            // lstImageFile
            // 
            this.lstImageFile.FormattingEnabled = true;
            this.lstImageFile.ItemHeight = 12;
            this.lstImageFile.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "0"});
            this.lstImageFile.Location = new System.Drawing.Point(32, 222);
            this.lstImageFile.Name = "lstImageFile";
            this.lstImageFile.ScrollAlwaysVisible = true;
            this.lstImageFile.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstImageFile.Size = new System.Drawing.Size(714, CTRL_WATER_IMAGE_HEIGHT);
            this.lstImageFile.TabIndex = 9;
            this.lstImageFile.TabStop = false;
            // 
            // lblFileHeader
            // 
            this.lblFileHeader.AutoSize = true;
            this.lblFileHeader.Location = new System.Drawing.Point(4, 225);
            this.lblFileHeader.Name = "lblFileHeader";
            this.lblFileHeader.Size = new System.Drawing.Size(26, 12);
            this.lblFileHeader.TabIndex = 5;
            this.lblFileHeader.Text = "File:";
            // 
            // grpGcCalibration
            // 
            this.grpGcCalibration.BackColor = System.Drawing.Color.Transparent;
            this.grpGcCalibration.Controls.Add(this.label8);
            this.grpGcCalibration.Controls.Add(this.label7);
            this.grpGcCalibration.Controls.Add(this.label2);
            this.grpGcCalibration.Controls.Add(this.lblGcCalibOutputFile);
            this.grpGcCalibration.Controls.Add(this.label4);
            this.grpGcCalibration.Controls.Add(this.label5);
            this.grpGcCalibration.Controls.Add(this.label6);
            this.grpGcCalibration.Controls.Add(this.pnlGcCalibStd);
            this.grpGcCalibration.Controls.Add(this.pnlGcCalibAir);
            this.grpGcCalibration.Controls.Add(this.btnGcCalibrationRun);
            this.grpGcCalibration.Location = new System.Drawing.Point(892, 256);
            this.grpGcCalibration.Name = "grpGcCalibration";
            this.grpGcCalibration.Size = new System.Drawing.Size(845, 187);
            this.grpGcCalibration.TabIndex = 6;
            this.grpGcCalibration.TabStop = false;
            this.grpGcCalibration.Text = "ABS Calibration";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label8.Location = new System.Drawing.Point(19, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(158, 15);
            this.label8.TabIndex = 25;
            this.label8.Text = "CF = I_exp(q) / I_nist(q)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(351, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "* T = Transmittance";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(19, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(273, 15);
            this.label2.TabIndex = 22;
            this.label2.Text = "I_exp(q) = ( I_gc / T_gc ) - ( I_air / T_air )";
            // 
            // lblGcCalibOutputFile
            // 
            this.lblGcCalibOutputFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblGcCalibOutputFile.Location = new System.Drawing.Point(22, 159);
            this.lblGcCalibOutputFile.Name = "lblGcCalibOutputFile";
            this.lblGcCalibOutputFile.Size = new System.Drawing.Size(439, 26);
            this.lblGcCalibOutputFile.TabIndex = 15;
            this.lblGcCalibOutputFile.Text = "lblAbsOutputFile";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "Output path:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "GC file[dat]:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 59);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "Air file[dat]:";
            // 
            // pnlGcCalibStd
            // 
            this.pnlGcCalibStd.Controls.Add(this.btnGcCalibStdBrowse);
            this.pnlGcCalibStd.Controls.Add(this.txtGcCalibStd);
            this.pnlGcCalibStd.Location = new System.Drawing.Point(6, 118);
            this.pnlGcCalibStd.Name = "pnlGcCalibStd";
            this.pnlGcCalibStd.Size = new System.Drawing.Size(785, 25);
            this.pnlGcCalibStd.TabIndex = 10;
            // 
            // btnGcCalibStdBrowse
            // 
            this.btnGcCalibStdBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnGcCalibStdBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnGcCalibStdBrowse.Image")));
            this.btnGcCalibStdBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnGcCalibStdBrowse.Name = "btnGcCalibStdBrowse";
            this.btnGcCalibStdBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnGcCalibStdBrowse.TabIndex = 2;
            this.btnGcCalibStdBrowse.UseVisualStyleBackColor = true;
            // 
            // txtGcCalibStd
            // 
            this.txtGcCalibStd.AllowDrop = true;
            this.txtGcCalibStd.Location = new System.Drawing.Point(3, 3);
            this.txtGcCalibStd.Name = "txtGcCalibStd";
            this.txtGcCalibStd.Size = new System.Drawing.Size(720, 19);
            this.txtGcCalibStd.TabIndex = 1;
            // 
            // pnlGcCalibAir
            // 
            this.pnlGcCalibAir.Controls.Add(this.btnGcCalibAirBrowse);
            this.pnlGcCalibAir.Controls.Add(this.txtGcCalibAir);
            this.pnlGcCalibAir.Location = new System.Drawing.Point(6, 73);
            this.pnlGcCalibAir.Name = "pnlGcCalibAir";
            this.pnlGcCalibAir.Size = new System.Drawing.Size(785, 25);
            this.pnlGcCalibAir.TabIndex = 9;
            // 
            // btnGcCalibAirBrowse
            // 
            this.btnGcCalibAirBrowse.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnGcCalibAirBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnGcCalibAirBrowse.Image")));
            this.btnGcCalibAirBrowse.Location = new System.Drawing.Point(730, 1);
            this.btnGcCalibAirBrowse.Name = "btnGcCalibAirBrowse";
            this.btnGcCalibAirBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnGcCalibAirBrowse.TabIndex = 2;
            this.btnGcCalibAirBrowse.UseVisualStyleBackColor = true;
            // 
            // txtGcCalibAir
            // 
            this.txtGcCalibAir.AllowDrop = true;
            this.txtGcCalibAir.Location = new System.Drawing.Point(3, 3);
            this.txtGcCalibAir.Name = "txtGcCalibAir";
            this.txtGcCalibAir.Size = new System.Drawing.Size(720, 19);
            this.txtGcCalibAir.TabIndex = 1;
            // 
            // btnGcCalibrationRun
            // 
            this.btnGcCalibrationRun.Location = new System.Drawing.Point(720, 158);
            this.btnGcCalibrationRun.Name = "btnGcCalibrationRun";
            this.btnGcCalibrationRun.Size = new System.Drawing.Size(75, 23);
            this.btnGcCalibrationRun.TabIndex = 1;
            this.btnGcCalibrationRun.Text = "Run";
            this.btnGcCalibrationRun.UseVisualStyleBackColor = true;
            // 
            // dgvImageEiger
            // 
            this.dgvImageEiger.AllowUserToAddRows = false;
            this.dgvImageEiger.AllowUserToDeleteRows = false;
            this.dgvImageEiger.AllowUserToResizeRows = false;
            this.dgvImageEiger.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvImageEiger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvImageEiger.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageEiger.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvImageEiger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageEiger.ColumnHeadersVisible = false;
            this.dgvImageEiger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgvImageEiger.EnableHeadersVisualStyles = false;
            this.dgvImageEiger.GridColor = System.Drawing.SystemColors.Control;
            this.dgvImageEiger.Location = new System.Drawing.Point(26, 267);
            this.dgvImageEiger.MultiSelect = false;
            this.dgvImageEiger.Name = "dgvImageEiger";
            this.dgvImageEiger.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvImageEiger.RowHeadersVisible = false;
            this.dgvImageEiger.RowTemplate.Height = 21;
            this.dgvImageEiger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImageEiger.Size = new System.Drawing.Size(714, CTRL_WATER_IMAGE_HEIGHT);
            this.dgvImageEiger.TabIndex = 103;
            this.dgvImageEiger.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn1.HeaderText = "File";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 330;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn2.HeaderText = "Datalist";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 300;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn3.HeaderText = "Num";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 65;
            // 
            // uclAbsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.grpGcCalibration);
            this.Controls.Add(this.grpWaterCalibration);
            this.Controls.Add(this.grpBase);
            this.Name = "uclAbsControl";
            this.Size = new System.Drawing.Size(1683, 620);
            this.grpWaterCalibration.ResumeLayout(false);
            this.grpWaterCalibration.PerformLayout();
            this.pnlWCalibAir.ResumeLayout(false);
            this.pnlWCalibAir.PerformLayout();
            this.pnlWCalibWater.ResumeLayout(false);
            this.pnlWCalibWater.PerformLayout();
            this.pnlWCalibCell.ResumeLayout(false);
            this.pnlWCalibCell.PerformLayout();
            this.grpBase.ResumeLayout(false);
            this.grpBase.PerformLayout();
            this.pnlBaseWAverage.ResumeLayout(false);
            this.pnlBaseWAverage.PerformLayout();
            this.grpCounter.ResumeLayout(false);
            this.grpCounter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).EndInit();
            this.grpGcCalibration.ResumeLayout(false);
            this.grpGcCalibration.PerformLayout();
            this.pnlGcCalibStd.ResumeLayout(false);
            this.pnlGcCalibStd.PerformLayout();
            this.pnlGcCalibAir.ResumeLayout(false);
            this.pnlGcCalibAir.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
