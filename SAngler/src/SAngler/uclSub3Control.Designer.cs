using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;
using SAngler.Properties;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        /// <summary>
        /// Layout is suspended until every child is added, so it runs once; the conversion-factor
        /// step decimal(1,0,0,65536) equals 0.1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uclSub3Control));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.ttpCounterFile = new System.Windows.Forms.ToolTip(this.components);
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.btnAirFileClear = new System.Windows.Forms.Button();
            this.btnAirFileBrowse = new System.Windows.Forms.Button();
            this.dgvAirFile = new System.Windows.Forms.DataGridView();
            this.clAirId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clAirFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAirMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnBackgroundClear = new System.Windows.Forms.Button();
            this.btnBackgroundBrowse = new System.Windows.Forms.Button();
            this.dgvBackground = new System.Windows.Forms.DataGridView();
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
            this.label2 = new System.Windows.Forms.Label();
            this.pnlCf = new System.Windows.Forms.Panel();
            this.lblConversionFactorFlg = new System.Windows.Forms.Label();
            this.ntbConversionFactor = new System.Windows.Forms.NumericUpDown();
            this.label46 = new System.Windows.Forms.Label();
            this.pnlCategory = new System.Windows.Forms.Panel();
            this.dgvImageEiger = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.lstImageFile = new System.Windows.Forms.ListBox();
            this.lblFileHeader = new System.Windows.Forms.Label();
            this.pbxAllAve = new System.Windows.Forms.PictureBox();
            this.grpSample = new System.Windows.Forms.GroupBox();
            this.lblSampleNum = new System.Windows.Forms.Label();
            this.cmbSampleCounter = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSampleBrowse = new System.Windows.Forms.Button();
            this.dgvSample = new System.Windows.Forms.DataGridView();
            this.clId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clUnit = new System.Windows.Forms.DataGridViewImageColumn();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clAverage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmTrancmittance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSampleClear = new System.Windows.Forms.Button();
            this.btnSampleDel = new System.Windows.Forms.Button();
            this.pbxIndiv = new System.Windows.Forms.PictureBox();
            this.grpCounter = new System.Windows.Forms.GroupBox();
            this.cmbColI1 = new System.Windows.Forms.ComboBox();
            this.label70 = new System.Windows.Forms.Label();
            this.cmbColI0 = new System.Windows.Forms.ComboBox();
            this.label71 = new System.Windows.Forms.Label();
            this.lblCounterFileNum = new System.Windows.Forms.Label();
            this.btnCounterFile = new System.Windows.Forms.Button();
            this.label68 = new System.Windows.Forms.Label();
            this.cmbFacility = new System.Windows.Forms.ComboBox();
            this.label54 = new System.Windows.Forms.Label();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.btnOutputBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.btnSubtract = new System.Windows.Forms.Button();
            this.grpBase.SuspendLayout();
            this.grpFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAirFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCellFile)).BeginInit();
            this.pnlCf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).BeginInit();
            this.pnlCategory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAllAve)).BeginInit();
            this.grpSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIndiv)).BeginInit();
            this.grpCounter.SuspendLayout();
            this.pnlOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBase
            // 
            this.grpBase.Controls.Add(this.label3);
            this.grpBase.Controls.Add(this.grpFile);
            this.grpBase.Controls.Add(this.label2);
            this.grpBase.Controls.Add(this.pnlCf);
            this.grpBase.Controls.Add(this.pnlCategory);
            this.grpBase.Controls.Add(this.pbxAllAve);
            this.grpBase.Controls.Add(this.grpSample);
            this.grpBase.Controls.Add(this.pbxIndiv);
            this.grpBase.Controls.Add(this.grpCounter);
            this.grpBase.Controls.Add(this.label54);
            this.grpBase.Controls.Add(this.pnlOutput);
            this.grpBase.Location = new System.Drawing.Point(7, 7);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(845, 570);
            this.grpBase.TabIndex = 87;
            this.grpBase.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(665, 549);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 12);
            this.label3.TabIndex = 120;
            this.label3.Text = "AllAverage";
            // 
            // grpFile
            // 
            this.grpFile.Controls.Add(this.btnAirFileClear);
            this.grpFile.Controls.Add(this.btnAirFileBrowse);
            this.grpFile.Controls.Add(this.dgvAirFile);
            this.grpFile.Controls.Add(this.btnBackgroundClear);
            this.grpFile.Controls.Add(this.btnBackgroundBrowse);
            this.grpFile.Controls.Add(this.dgvBackground);
            this.grpFile.Controls.Add(this.btnCellFileClear);
            this.grpFile.Controls.Add(this.btnCellFileBrowse);
            this.grpFile.Controls.Add(this.dgvCellFile);
            this.grpFile.Location = new System.Drawing.Point(6, 266);
            this.grpFile.Name = "grpFile";
            this.grpFile.Size = new System.Drawing.Size(820, 144);
            this.grpFile.TabIndex = 116;
            this.grpFile.TabStop = false;
            // 
            // btnAirFileClear
            // 
            this.btnAirFileClear.Location = new System.Drawing.Point(740, 32);
            this.btnAirFileClear.Name = "btnAirFileClear";
            this.btnAirFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnAirFileClear.TabIndex = 82;
            this.btnAirFileClear.Text = "Clear";
            this.btnAirFileClear.UseVisualStyleBackColor = true;
            // 
            // btnAirFileBrowse
            // 
            this.btnAirFileBrowse.Location = new System.Drawing.Point(740, 9);
            this.btnAirFileBrowse.Name = "btnAirFileBrowse";
            this.btnAirFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnAirFileBrowse.TabIndex = 81;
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
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAirFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvAirFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAirFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clAirId,
            this.clAirUnit,
            this.clAirFile,
            this.clAirConc,
            this.clAirMulti});
            this.dgvAirFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvAirFile.Location = new System.Drawing.Point(6, 9);
            this.dgvAirFile.MultiSelect = false;
            this.dgvAirFile.Name = "dgvAirFile";
            this.dgvAirFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvAirFile.RowHeadersVisible = false;
            this.dgvAirFile.RowTemplate.Height = 21;
            this.dgvAirFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvAirFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAirFile.Size = new System.Drawing.Size(720, 42);
            this.dgvAirFile.TabIndex = 80;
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
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirUnit.DefaultCellStyle = dataGridViewCellStyle6;
            this.clAirUnit.HeaderText = "";
            this.clAirUnit.Name = "clAirUnit";
            this.clAirUnit.ReadOnly = true;
            this.clAirUnit.Width = 30;
            // 
            // clAirFile
            // 
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirFile.DefaultCellStyle = dataGridViewCellStyle8;
            this.clAirFile.HeaderText = "Air file";
            this.clAirFile.Name = "clAirFile";
            this.clAirFile.ReadOnly = true;
            this.clAirFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clAirFile.Width = 487;
            // 
            // clAirConc
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = DEF_STR;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clAirConc.DefaultCellStyle = dataGridViewCellStyle9;
            this.clAirConc.HeaderText = "Conc.";
            this.clAirConc.Name = "clAirConc";
            this.clAirConc.ReadOnly = true;
            this.clAirConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clAirMulti
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "N5";
            dataGridViewCellStyle10.NullValue = "0";
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
            this.clAirMulti.DefaultCellStyle = dataGridViewCellStyle10;
            this.clAirMulti.HeaderText = "Multi.";
            this.clAirMulti.Name = "clAirMulti";
            this.clAirMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnBackgroundClear
            // 
            this.btnBackgroundClear.Location = new System.Drawing.Point(740, 120);
            this.btnBackgroundClear.Name = "btnBackgroundClear";
            this.btnBackgroundClear.Size = new System.Drawing.Size(55, 20);
            this.btnBackgroundClear.TabIndex = 79;
            this.btnBackgroundClear.Text = "Clear";
            this.btnBackgroundClear.UseVisualStyleBackColor = true;
            // 
            // btnBackgroundBrowse
            // 
            this.btnBackgroundBrowse.Location = new System.Drawing.Point(740, 97);
            this.btnBackgroundBrowse.Name = "btnBackgroundBrowse";
            this.btnBackgroundBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnBackgroundBrowse.TabIndex = 78;
            this.btnBackgroundBrowse.Text = "Browse";
            this.btnBackgroundBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvBackground
            // 
            this.dgvBackground.AllowDrop = true;
            this.dgvBackground.AllowUserToAddRows = false;
            this.dgvBackground.AllowUserToDeleteRows = false;
            this.dgvBackground.AllowUserToResizeRows = false;
            this.dgvBackground.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvBackground.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvBackground.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBackground.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvBackground.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackground.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clBkId,
            this.clBkUnit,
            this.clBkFile,
            this.clBkConc,
            this.clBkMulti});
            this.dgvBackground.GridColor = System.Drawing.SystemColors.Control;
            this.dgvBackground.Location = new System.Drawing.Point(6, 97);
            this.dgvBackground.MultiSelect = false;
            this.dgvBackground.Name = "dgvBackground";
            this.dgvBackground.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvBackground.RowHeadersVisible = false;
            this.dgvBackground.RowTemplate.Height = 21;
            this.dgvBackground.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvBackground.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvBackground.Size = new System.Drawing.Size(720, 42);
            this.dgvBackground.TabIndex = 77;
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
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle7.NullValue")));
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkUnit.DefaultCellStyle = dataGridViewCellStyle14;
            this.clBkUnit.HeaderText = "";
            this.clBkUnit.Name = "clBkUnit";
            this.clBkUnit.ReadOnly = true;
            this.clBkUnit.Width = 30;
            // 
            // clBkFile
            // 
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkFile.DefaultCellStyle = dataGridViewCellStyle15;
            this.clBkFile.HeaderText = "Background file";
            this.clBkFile.Name = "clBkFile";
            this.clBkFile.ReadOnly = true;
            this.clBkFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clBkFile.Width = 487;
            // 
            // clBkConc
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.NullValue = DEF_STR;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clBkConc.DefaultCellStyle = dataGridViewCellStyle16;
            this.clBkConc.HeaderText = "Conc.";
            this.clBkConc.Name = "clBkConc";
            this.clBkConc.ReadOnly = true;
            this.clBkConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clBkMulti
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "N5";
            dataGridViewCellStyle17.NullValue = "0";
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.Color.Black;
            this.clBkMulti.DefaultCellStyle = dataGridViewCellStyle17;
            this.clBkMulti.HeaderText = "Multi.";
            this.clBkMulti.Name = "clBkMulti";
            this.clBkMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnCellFileClear
            // 
            this.btnCellFileClear.Location = new System.Drawing.Point(740, 76);
            this.btnCellFileClear.Name = "btnCellFileClear";
            this.btnCellFileClear.Size = new System.Drawing.Size(55, 20);
            this.btnCellFileClear.TabIndex = 76;
            this.btnCellFileClear.Text = "Clear";
            this.btnCellFileClear.UseVisualStyleBackColor = true;
            // 
            // btnCellFileBrowse
            // 
            this.btnCellFileBrowse.Location = new System.Drawing.Point(740, 53);
            this.btnCellFileBrowse.Name = "btnCellFileBrowse";
            this.btnCellFileBrowse.Size = new System.Drawing.Size(55, 20);
            this.btnCellFileBrowse.TabIndex = 75;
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
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCellFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvCellFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCellFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clCellId,
            this.clCellUnit,
            this.clCellFile,
            this.clCellConc,
            this.clCellMulti});
            this.dgvCellFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCellFile.Location = new System.Drawing.Point(6, 53);
            this.dgvCellFile.MultiSelect = false;
            this.dgvCellFile.Name = "dgvCellFile";
            this.dgvCellFile.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvCellFile.RowHeadersVisible = false;
            this.dgvCellFile.RowTemplate.Height = 21;
            this.dgvCellFile.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvCellFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCellFile.Size = new System.Drawing.Size(720, 42);
            this.dgvCellFile.TabIndex = 74;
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
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle12.NullValue")));
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellUnit.DefaultCellStyle = dataGridViewCellStyle19;
            this.clCellUnit.HeaderText = "";
            this.clCellUnit.Name = "clCellUnit";
            this.clCellUnit.ReadOnly = true;
            this.clCellUnit.Width = 30;
            // 
            // clCellFile
            // 
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellFile.DefaultCellStyle = dataGridViewCellStyle20;
            this.clCellFile.HeaderText = "Cell file";
            this.clCellFile.Name = "clCellFile";
            this.clCellFile.ReadOnly = true;
            this.clCellFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clCellFile.Width = 487;
            // 
            // clCellConc
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.NullValue = DEF_STR;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clCellConc.DefaultCellStyle = dataGridViewCellStyle21;
            this.clCellConc.HeaderText = "Conc.";
            this.clCellConc.Name = "clCellConc";
            this.clCellConc.ReadOnly = true;
            this.clCellConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clCellMulti
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "N5";
            dataGridViewCellStyle22.NullValue = "0";
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.Color.Black;
            this.clCellMulti.DefaultCellStyle = dataGridViewCellStyle22;
            this.clCellMulti.HeaderText = "Multi.";
            this.clCellMulti.Name = "clCellMulti";
            this.clCellMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(586, 549);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 119;
            this.label2.Text = "Indivisual";
            // 
            // pnlCf
            // 
            this.pnlCf.Controls.Add(this.lblConversionFactorFlg);
            this.pnlCf.Controls.Add(this.ntbConversionFactor);
            this.pnlCf.Controls.Add(this.label46);
            this.pnlCf.Location = new System.Drawing.Point(7, 544);
            this.pnlCf.Name = "pnlCf";
            this.pnlCf.Size = new System.Drawing.Size(372, 23);
            this.pnlCf.TabIndex = 115;
            // 
            // lblConversionFactorFlg
            // 
            this.lblConversionFactorFlg.AutoSize = true;
            this.lblConversionFactorFlg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblConversionFactorFlg.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblConversionFactorFlg.Location = new System.Drawing.Point(237, 6);
            this.lblConversionFactorFlg.Name = "lblConversionFactorFlg";
            this.lblConversionFactorFlg.Size = new System.Drawing.Size(129, 12);
            this.lblConversionFactorFlg.TabIndex = 106;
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
            this.ntbConversionFactor.Location = new System.Drawing.Point(143, 2);
            this.ntbConversionFactor.Name = "ntbConversionFactor";
            this.ntbConversionFactor.Size = new System.Drawing.Size(90, 19);
            this.ntbConversionFactor.TabIndex = 105;
            this.ntbConversionFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(4, 6);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(136, 12);
            this.label46.TabIndex = 104;
            this.label46.Text = "Conversion Factor (CF) =";
            // 
            // pnlCategory
            // 
            this.pnlCategory.Controls.Add(this.dgvImageEiger);
            this.pnlCategory.Controls.Add(this.btnCategoryDelete);
            this.pnlCategory.Controls.Add(this.btnCategoryClear);
            this.pnlCategory.Controls.Add(this.dgvCategory);
            this.pnlCategory.Controls.Add(this.lblFileNum);
            this.pnlCategory.Controls.Add(this.lstImageFile);
            this.pnlCategory.Controls.Add(this.lblFileHeader);
            this.pnlCategory.Location = new System.Drawing.Point(6, 77);
            this.pnlCategory.Name = "pnlCategory";
            this.pnlCategory.Size = new System.Drawing.Size(770, 188);
            this.pnlCategory.TabIndex = 113;
            // 
            // dgvImageEiger
            // 
            this.dgvImageEiger.AllowUserToAddRows = false;
            this.dgvImageEiger.AllowUserToDeleteRows = false;
            this.dgvImageEiger.AllowUserToResizeRows = false;
            this.dgvImageEiger.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvImageEiger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvImageEiger.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageEiger.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dgvImageEiger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageEiger.ColumnHeadersVisible = false;
            this.dgvImageEiger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgvImageEiger.EnableHeadersVisualStyles = false;
            this.dgvImageEiger.GridColor = System.Drawing.SystemColors.Control;
            this.dgvImageEiger.Location = new System.Drawing.Point(29, 144);
            this.dgvImageEiger.MultiSelect = false;
            this.dgvImageEiger.Name = "dgvImageEiger";
            this.dgvImageEiger.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvImageEiger.RowHeadersVisible = false;
            this.dgvImageEiger.RowTemplate.Height = 21;
            this.dgvImageEiger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImageEiger.Size = new System.Drawing.Size(714, 61);
            this.dgvImageEiger.TabIndex = 119;
            this.dgvImageEiger.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle24;
            this.dataGridViewTextBoxColumn1.HeaderText = "File";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 330;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle25;
            this.dataGridViewTextBoxColumn2.HeaderText = "Datalist";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 300;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle26;
            this.dataGridViewTextBoxColumn3.HeaderText = "Num";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 65;
            // 
            // btnCategoryDelete
            // 
            this.btnCategoryDelete.Location = new System.Drawing.Point(685, 44);
            this.btnCategoryDelete.Name = "btnCategoryDelete";
            this.btnCategoryDelete.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryDelete.TabIndex = 118;
            this.btnCategoryDelete.Text = "Detele";
            this.btnCategoryDelete.UseVisualStyleBackColor = true;
            // 
            // btnCategoryClear
            // 
            this.btnCategoryClear.Location = new System.Drawing.Point(685, 21);
            this.btnCategoryClear.Name = "btnCategoryClear";
            this.btnCategoryClear.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryClear.TabIndex = 117;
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
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle27.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCategory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle27;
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
            this.dgvCategory.Location = new System.Drawing.Point(4, 2);
            this.dgvCategory.MultiSelect = false;
            this.dgvCategory.Name = "dgvCategory";
            this.dgvCategory.RowHeadersVisible = false;
            this.dgvCategory.RowHeadersWidth = 35;
            this.dgvCategory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCategory.RowTemplate.Height = 21;
            this.dgvCategory.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvCategory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.Size = new System.Drawing.Size(675, 122);
            this.dgvCategory.TabIndex = 116;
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
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle28.BackColor = System.Drawing.SystemColors.Control;
            this.dgAbsColSetBtn.DefaultCellStyle = dataGridViewCellStyle28;
            this.dgAbsColSetBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dgAbsColSetBtn.HeaderText = "File";
            this.dgAbsColSetBtn.Name = "dgAbsColSetBtn";
            this.dgAbsColSetBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAbsColSetBtn.Width = 70;
            // 
            // dgAbsFileNum
            // 
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgAbsFileNum.DefaultCellStyle = dataGridViewCellStyle29;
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
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgAbsColAveValue.DefaultCellStyle = dataGridViewCellStyle30;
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
            this.lblFileNum.Location = new System.Drawing.Point(690, 113);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(50, 12);
            this.lblFileNum.TabIndex = 115;
            this.lblFileNum.Text = "NN Files";
            // 
            // lstImageFile
            // 
            this.lstImageFile.FormattingEnabled = true;
            this.lstImageFile.ItemHeight = 12;
            this.lstImageFile.Location = new System.Drawing.Point(29, 127);
            this.lstImageFile.Name = "lstImageFile";
            this.lstImageFile.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstImageFile.Size = new System.Drawing.Size(714, 52);
            this.lstImageFile.TabIndex = 114;
            this.lstImageFile.TabStop = false;
            // 
            // lblFileHeader
            // 
            this.lblFileHeader.AutoSize = true;
            this.lblFileHeader.Location = new System.Drawing.Point(3, 126);
            this.lblFileHeader.Name = "lblFileHeader";
            this.lblFileHeader.Size = new System.Drawing.Size(26, 12);
            this.lblFileHeader.TabIndex = 113;
            this.lblFileHeader.Text = "File:";
            // 
            // pbxAllAve
            // 
            this.pbxAllAve.Location = new System.Drawing.Point(650, 549);
            this.pbxAllAve.Name = "pbxAllAve";
            this.pbxAllAve.Size = new System.Drawing.Size(11, 11);
            this.pbxAllAve.TabIndex = 118;
            this.pbxAllAve.TabStop = false;
            // 
            // grpSample
            // 
            this.grpSample.Controls.Add(this.lblSampleNum);
            this.grpSample.Controls.Add(this.cmbSampleCounter);
            this.grpSample.Controls.Add(this.label1);
            this.grpSample.Controls.Add(this.btnSampleBrowse);
            this.grpSample.Controls.Add(this.dgvSample);
            this.grpSample.Controls.Add(this.btnSampleClear);
            this.grpSample.Controls.Add(this.btnSampleDel);
            this.grpSample.Location = new System.Drawing.Point(6, 411);
            this.grpSample.Name = "grpSample";
            this.grpSample.Size = new System.Drawing.Size(820, 130);
            this.grpSample.TabIndex = 105;
            this.grpSample.TabStop = false;
            this.grpSample.Text = "Sample file";
            // 
            // lblSampleNum
            // 
            this.lblSampleNum.AutoSize = true;
            this.lblSampleNum.Location = new System.Drawing.Point(685, 20);
            this.lblSampleNum.Name = "lblSampleNum";
            this.lblSampleNum.Size = new System.Drawing.Size(35, 12);
            this.lblSampleNum.TabIndex = 97;
            this.lblSampleNum.Text = "label2";
            // 
            // cmbSampleCounter
            // 
            this.cmbSampleCounter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSampleCounter.FormattingEnabled = true;
            this.cmbSampleCounter.Location = new System.Drawing.Point(78, 13);
            this.cmbSampleCounter.Name = "cmbSampleCounter";
            this.cmbSampleCounter.Size = new System.Drawing.Size(75, 20);
            this.cmbSampleCounter.TabIndex = 96;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 12);
            this.label1.TabIndex = 95;
            this.label1.Text = "Counter file:";
            // 
            // btnSampleBrowse
            // 
            this.btnSampleBrowse.Location = new System.Drawing.Point(740, 35);
            this.btnSampleBrowse.Name = "btnSampleBrowse";
            this.btnSampleBrowse.Size = new System.Drawing.Size(55, 23);
            this.btnSampleBrowse.TabIndex = 10;
            this.btnSampleBrowse.Text = "Browse";
            this.btnSampleBrowse.UseVisualStyleBackColor = true;
            // 
            // dgvSample
            // 
            this.dgvSample.AllowDrop = true;
            this.dgvSample.AllowUserToAddRows = false;
            this.dgvSample.AllowUserToDeleteRows = false;
            this.dgvSample.AllowUserToResizeRows = false;
            this.dgvSample.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSample.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSample.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle31;
            this.dgvSample.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSample.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clId,
            this.clUnit,
            this.clFile,
            this.clConc,
            this.clMulti,
            this.clAverage,
            this.cmTrancmittance});
            this.dgvSample.EnableHeadersVisualStyles = false;
            this.dgvSample.GridColor = System.Drawing.SystemColors.Control;
            this.dgvSample.Location = new System.Drawing.Point(4, 35);
            this.dgvSample.MultiSelect = false;
            this.dgvSample.Name = "dgvSample";
            this.dgvSample.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSample.RowHeadersVisible = false;
            this.dgvSample.RowTemplate.Height = 21;
            this.dgvSample.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSample.Size = new System.Drawing.Size(720, 90);
            this.dgvSample.TabIndex = 8;
            // 
            // clId
            // 
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clId.DefaultCellStyle = dataGridViewCellStyle32;
            this.clId.HeaderText = "No";
            this.clId.Name = "clId";
            this.clId.ReadOnly = true;
            this.clId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clId.Visible = false;
            this.clId.Width = 30;
            // 
            // clUnit
            // 
            this.clUnit.HeaderText = "";
            this.clUnit.Name = "clUnit";
            this.clUnit.ReadOnly = true;
            this.clUnit.Width = 30;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "Sample file";
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFile.Width = 270;
            // 
            // clConc
            // 
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle33.Format = "N5";
            dataGridViewCellStyle33.NullValue = "0";
            this.clConc.DefaultCellStyle = dataGridViewCellStyle33;
            this.clConc.HeaderText = "Conc.";
            this.clConc.Name = "clConc";
            this.clConc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clMulti
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N5";
            dataGridViewCellStyle4.NullValue = "0";
            this.clMulti.DefaultCellStyle = dataGridViewCellStyle4;
            this.clMulti.HeaderText = "Multi.";
            this.clMulti.Name = "clMulti";
            this.clMulti.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clAverage
            // 
            this.clAverage.HeaderText = "I1/I0";
            this.clAverage.Name = "clAverage";
            this.clAverage.ReadOnly = true;
            this.clAverage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cmTrancmittance
            // 
            this.cmTrancmittance.HeaderText = "Transmittance";
            this.cmTrancmittance.Name = "cmTrancmittance";
            this.cmTrancmittance.ReadOnly = true;
            this.cmTrancmittance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSampleClear
            // 
            this.btnSampleClear.Location = new System.Drawing.Point(740, 58);
            this.btnSampleClear.Name = "btnSampleClear";
            this.btnSampleClear.Size = new System.Drawing.Size(55, 23);
            this.btnSampleClear.TabIndex = 6;
            this.btnSampleClear.Text = "Clear";
            this.btnSampleClear.UseVisualStyleBackColor = true;
            // 
            // btnSampleDel
            // 
            this.btnSampleDel.Location = new System.Drawing.Point(740, 81);
            this.btnSampleDel.Name = "btnSampleDel";
            this.btnSampleDel.Size = new System.Drawing.Size(55, 23);
            this.btnSampleDel.TabIndex = 3;
            this.btnSampleDel.Text = "Delete";
            this.btnSampleDel.UseVisualStyleBackColor = true;
            // 
            // pbxIndiv
            // 
            this.pbxIndiv.Location = new System.Drawing.Point(571, 549);
            this.pbxIndiv.Name = "pbxIndiv";
            this.pbxIndiv.Size = new System.Drawing.Size(11, 11);
            this.pbxIndiv.TabIndex = 117;
            this.pbxIndiv.TabStop = false;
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
            this.grpCounter.Location = new System.Drawing.Point(6, 37);
            this.grpCounter.Name = "grpCounter";
            this.grpCounter.Size = new System.Drawing.Size(820, 38);
            this.grpCounter.TabIndex = 104;
            this.grpCounter.TabStop = false;
            this.grpCounter.Text = "Counter file";
            // 
            // cmbColI1
            // 
            this.cmbColI1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI1.FormattingEnabled = true;
            this.cmbColI1.Location = new System.Drawing.Point(456, 13);
            this.cmbColI1.Name = "cmbColI1";
            this.cmbColI1.Size = new System.Drawing.Size(75, 20);
            this.cmbColI1.TabIndex = 96;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(415, 17);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(38, 12);
            this.label70.TabIndex = 95;
            this.label70.Text = "I1 cnt.:";
            // 
            // cmbColI0
            // 
            this.cmbColI0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI0.FormattingEnabled = true;
            this.cmbColI0.Location = new System.Drawing.Point(337, 13);
            this.cmbColI0.Name = "cmbColI0";
            this.cmbColI0.Size = new System.Drawing.Size(75, 20);
            this.cmbColI0.TabIndex = 94;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(296, 17);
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
            this.lblCounterFileNum.Location = new System.Drawing.Point(254, 17);
            this.lblCounterFileNum.Name = "lblCounterFileNum";
            this.lblCounterFileNum.Size = new System.Drawing.Size(40, 12);
            this.lblCounterFileNum.TabIndex = 86;
            this.lblCounterFileNum.Text = "Target:";
            // 
            // btnCounterFile
            // 
            this.btnCounterFile.Location = new System.Drawing.Point(149, 11);
            this.btnCounterFile.Name = "btnCounterFile";
            this.btnCounterFile.Size = new System.Drawing.Size(105, 23);
            this.btnCounterFile.TabIndex = 85;
            this.btnCounterFile.Text = "CounterFile entry";
            this.btnCounterFile.UseVisualStyleBackColor = true;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(3, 17);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(45, 12);
            this.label68.TabIndex = 78;
            this.label68.Text = "Facility:";
            // 
            // cmbFacility
            // 
            this.cmbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFacility.FormattingEnabled = true;
            this.cmbFacility.Location = new System.Drawing.Point(51, 13);
            this.cmbFacility.Name = "cmbFacility";
            this.cmbFacility.Size = new System.Drawing.Size(95, 20);
            this.cmbFacility.TabIndex = 77;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(6, 19);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(41, 12);
            this.label54.TabIndex = 61;
            this.label54.Text = "Output:";
            // 
            // pnlOutput
            // 
            this.pnlOutput.Controls.Add(this.btnOutputBrowse);
            this.pnlOutput.Controls.Add(this.txtOutput);
            this.pnlOutput.Location = new System.Drawing.Point(50, 12);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Size = new System.Drawing.Size(777, 25);
            this.pnlOutput.TabIndex = 60;
            // 
            // btnOutputBrowse
            // 
            this.btnOutputBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnOutputBrowse.Image")));
            this.btnOutputBrowse.Location = new System.Drawing.Point(729, 1);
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
            // btnSubtract
            // 
            this.btnSubtract.Location = new System.Drawing.Point(756, 576);
            this.btnSubtract.Name = "btnSubtract";
            this.btnSubtract.Size = new System.Drawing.Size(75, 23);
            this.btnSubtract.TabIndex = 88;
            this.btnSubtract.Text = "Subtract";
            this.btnSubtract.UseVisualStyleBackColor = true;
            // 
            // uclSub3Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSubtract);
            this.Controls.Add(this.grpBase);
            this.Name = "uclSub3Control";
            this.Size = new System.Drawing.Size(1057, 739);
            this.grpBase.ResumeLayout(false);
            this.grpBase.PerformLayout();
            this.grpFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAirFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCellFile)).EndInit();
            this.pnlCf.ResumeLayout(false);
            this.pnlCf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).EndInit();
            this.pnlCategory.ResumeLayout(false);
            this.pnlCategory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAllAve)).EndInit();
            this.grpSample.ResumeLayout(false);
            this.grpSample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIndiv)).EndInit();
            this.grpCounter.ResumeLayout(false);
            this.grpCounter.PerformLayout();
            this.pnlOutput.ResumeLayout(false);
            this.pnlOutput.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
