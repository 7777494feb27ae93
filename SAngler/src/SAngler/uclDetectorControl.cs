/*
 * A WinForms user control where the user picks a detector name, then a model and a file type, from
 * configuration reached through clsSetup. init must be called before use: it stores the main form,
 * setup and log references, fills the name list, resets the numeric fields and tab order, and only
 * then attaches the event handlers. Choosing a name shows its pixel pitch and refills the model
 * and file-type lists. Choosing a model loads its width and height into the numeric fields, which
 * are editable only for a custom type. Three remembered indexes let each handler skip events that
 * do not change the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using clsImgAggrPrj;

namespace SAngler
{
    public class uclDetectorControl : UserControl
    {
        /// <summary>
        /// Placeholder text shown in the combo boxes and the pixel-pitch label while nothing is
        /// selected.
        /// </summary>
        const string DEF_STR = "---";
        fmMain FORM_MAIN = null;
        clsSetup CLS_SETUP = null;
        clsLog CLS_LOG = null;

        /// <summary>
        /// Last SelectedIndex each handler processed, where -1 means no selection. A handler
        /// compares against this value and ignores an event whose index is unchanged.
        /// </summary>
        private int m_iBeforeValueName = -1;
        private int m_iBeforeValueModel = -1;
        private int m_iBeforeValueFileType = -1;

        public uclDetectorControl()
        {
            InitializeComponent();
        }

        //------------------------------------------------
        /// <summary>
        /// デストラクタ
        /// </summary>
        //------------------------------------------------
        ~uclDetectorControl()
        {
            // 変数の開放
            FORM_MAIN = null;
            CLS_SETUP = null;
            CLS_LOG = null;
            System.GC.Collect();
        }

        //------------------------------------------------
        /// <summary>
        /// 初期化
        /// </summary>
        //------------------------------------------------
        public void init(Form frm, clsSetup cSet, clsLog cLog)
        {
            // The cast throws InvalidCastException if the form passed in is not an fmMain.
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;

            // Needs CLS_SETUP, so it must follow the assignments above.
            initDetectorName();

            pnlDetcCustom.Enabled = false;

            // 数値入力欄の範囲と初期値を設定する
            ntbDetcWidth.Maximum = int.MaxValue;
            // Maximum is raised to int.MaxValue, replacing the designer's 10000 limit.
            // NumericUpDown.Value throws when a value falls outside Minimum..Maximum, and the
            // model handler assigns configured sizes directly.
            ntbDetcWidth.Minimum = 0;
            ntbDetcWidth.DecimalPlaces = 0;
            ntbDetcWidth.Increment = 1;
            ntbDetcWidth.Value = 0;

            ntbDetcHeight.Maximum = int.MaxValue;
            ntbDetcHeight.Minimum = 0;
            ntbDetcHeight.DecimalPlaces = 0;
            ntbDetcHeight.Increment = 1;
            ntbDetcHeight.Value = 0;

            lblDetcPxSize.Text = "(" + DEF_STR + " [mm/px])";

            // Reset to -1 so the first real selection in each combo passes the unchanged-index
            // check.
            m_iBeforeValueName = -1;
            m_iBeforeValueModel = -1;
            m_iBeforeValueFileType = -1;

            // Overrides the designer size of 968x713.
            this.Width = 875;
            this.Height = 605;

            setTabIndex();

            // Handlers are attached last, so the SelectedIndex = -1 set while filling the name
            // list raises no handler before the control is ready.
            initEvent();
        }

        //------------------------------------------------
        /// <summary>
        /// Tabキーを押したときのフォーカス順を設定する。
        /// </summary>
        //------------------------------------------------
        private void setTabIndex()
        {
            // TabIndex is ordered within each parent container, so the counter restarts at 0 for
            // the control itself, then for the contents of grpDetc, then for the contents of
            // pnlDetcCustom.
            int iTabIndex = 0;

            grpDetc.TabIndex = iTabIndex++;
            btnDetcSet.TabIndex = iTabIndex++;

            iTabIndex = 0;
            cmbDetcName.TabIndex = iTabIndex++;
            cmbDetcFileType.TabIndex = iTabIndex++;
            cmbDetcModel.TabIndex = iTabIndex++;
            pnlDetcCustom.TabIndex = iTabIndex++;

            iTabIndex = 0;
            ntbDetcWidth.TabIndex = iTabIndex++;
            ntbDetcHeight.TabIndex = iTabIndex++;
        }

        /// <summary>
        /// イベントの追加等を行う。
        /// </summary>
        private void initEvent()
        {
            btnDetcSet.Click += new EventHandler(this.btnDetcSet_Click);

            cmbDetcFileType.SelectedIndexChanged += new EventHandler( this.cmbDetcFileType_SelectedIndexChanged );

            cmbDetcName.SelectedIndexChanged += new EventHandler( this.cmbDetcName_SelectedIndexChanged );
            cmbDetcModel.SelectedIndexChanged += new EventHandler( this.cmbDetcModel_SelectedIndexChanged );
        }

        /// <summary>
        /// 検出器情報のComboboxを初期化する。
        /// </summary>
        private void initDetectorName()
        {
            CLS_SETUP.SetDetectorNameCmbBox( cmbDetcName);

            // Leaves no name preselected. The model list is emptied to match.
            cmbDetcName.SelectedIndex = -1;

            cmbDetcModel.Items.Clear();
            cmbDetcModel.Text = DEF_STR;
        }

        /// <summary>
        /// Fills the model list from the FileType entry at position FileType. Passing -1 leaves
        /// only the placeholder text.
        /// </summary>
        private void initDetectorModel(int FileType)
        {
            cmbDetcModel.Items.Clear();
            cmbDetcModel.Text = DEF_STR;

            if (FileType != -1)
            {
                clsGuiUtil.BeginUpdate(cmbDetcModel);
                for (int iDetType = 0; iDetType < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType.Count; iDetType++)
                {
                    clsDetectorType oTypeInfo = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[FileType].DetectorType[iDetType];
                    // For example, a type with Width 2048 and Height 1536 gives " (2048x1536)",
                    // appended to the type name.
                    string      strSpec = " (" + oTypeInfo.Width.ToString() + "x" + oTypeInfo.Height.ToString() + ")";

                    // Custom types are listed by name alone, because their size is entered by the
                    // user.
                    if (CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(oTypeInfo.Id).Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM))
                    {
                        strSpec = "";
                    }
                    string strAdd = oTypeInfo.Name + strSpec;

                    cmbDetcModel.Items.Add(strAdd);
                }
                clsGuiUtil.EndUpdate(cmbDetcModel);
            }
        }



        /// <summary>
        /// Lists the image extensions configured for the named detector, with dots removed, so
        /// ".tif" becomes "tif". A null result leaves the list empty, showing the placeholder.
        /// </summary>
        private void initDetectorFileType(string sName)
        {
            cmbDetcFileType.Items.Clear();
            cmbDetcFileType.Text = DEF_STR;

            clsGuiUtil.BeginUpdate(cmbDetcFileType);
            string[] strTypes = CLS_SETUP.CLS_CONF_PRC.getImageExtension(sName, emFileTypeSearch.Layer);
            if (strTypes != null)
            {
                for (int iDetType = 0; iDetType < strTypes.Length; iDetType++)
                {
                    string strAdd = strTypes[iDetType].Replace(".", "");

                    cmbDetcFileType.Items.Add(strAdd);
                }
            }
            clsGuiUtil.EndUpdate(cmbDetcFileType);
        }


        /// <summary>
        /// Same list format as initDetectorModel, but it finds the FileType by matching its Id
        /// string instead of using a position. An empty string leaves the list empty. The selection
        /// is cleared in every case.
        /// </summary>
        private void initDetectorType(ComboBox cmbModel, string FileType)
        {
            cmbModel.Items.Clear();
            cmbModel.Text = DEF_STR;

            if (FileType.Length > 0)
            {
                for (int iDetInfo = 0; iDetInfo < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType.Count; iDetInfo++)
                {
                    // Every entry whose Id matches appends its models, so duplicate Ids would add
                    // their models one after another.
                    if (FileType.Equals(CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iDetInfo].Id))
                    {
                        clsGuiUtil.BeginUpdate(cmbModel);
                        for (int iDetType = 0; iDetType < CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iDetInfo].DetectorType.Count; iDetType++)
                        {
                            clsDetectorType oTypeInfo = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iDetInfo].DetectorType[iDetType];
                            string strSpec = " (" + oTypeInfo.Width.ToString() + "x" + oTypeInfo.Height.ToString() + ")";

                            if (CLS_SETUP.CLS_CONF_PRC.getDetectorTypeId(oTypeInfo.Id).Equals(CLS_SETUP.CLS_CONF_PRC.CODE_CUSTOM))
                            {
                                strSpec = "";
                            }
                            string strAdd = oTypeInfo.Name + strSpec;

                            cmbModel.Items.Add(strAdd);
                        }
                        clsGuiUtil.EndUpdate(cmbModel);
                    }
                }
            }
            cmbModel.SelectedIndex = -1;
        }

        /// <summary>
        /// [検出器モデル]のComboBoxを変更したときに呼ばれ、
        /// 物理情報を更新する。
        /// </summary>
        private void cmbDetectorModel_SelectedIndexChanged()
        {
            // 幅。高さ
            ntbDetcWidth.Value = 0;
            // Zeroed first, so clearing the model leaves both fields at 0.
            ntbDetcHeight.Value = 0;

            if (cmbDetcModel.SelectedIndex != -1)
            {
                int iSelectIndexFile = cmbDetcName.SelectedIndex;
                int iSelectIndexDet = cmbDetcModel.SelectedIndex;

                // Uses the name combo's position as the FileType index and the model combo's
                // position as the DetectorType index. This requires both lists to be in the same
                // order as DETECTOR_INFO.
                clsDetectorType oTypeInfo = CLS_SETUP.CLS_CONF_PRC.DETECTOR_INFO.FileType[iSelectIndexFile].DetectorType[iSelectIndexDet];
                ntbDetcWidth.Value = (decimal)oTypeInfo.Width;
                ntbDetcHeight.Value = (decimal)oTypeInfo.Height;

                pnlDetcCustom.Enabled = false;
                // Only a custom detector type unlocks the width and height fields. Every other
                // type shows its configured size read-only.
                if (CLS_SETUP.CLS_CONF_PRC.checkDetectorTypeCustom(oTypeInfo.Id))
                {
                    pnlDetcCustom.Enabled = true;
                }
            }
            
            // Recording the index here means the event raised for this same selection is ignored
            // afterwards.
            m_iBeforeValueModel = cmbDetcModel.SelectedIndex;
        }


        private void cmbDetcName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_iBeforeValueName != cmbDetcName.SelectedIndex)
            {
                if (cmbDetcName.SelectedIndex != -1)
                {
                    string strDetcName = cmbDetcName.SelectedItem.ToString();

                    clsFileType oFileType = CLS_SETUP.CLS_CONF_PRC.getFileType(strDetcName, emFileTypeSearch.Layer);
                    // If no configuration matches the name, the label and both lists keep their
                    // previous contents, but the new index is still recorded below.
                    if (oFileType != null)
                    {
                        string strView = "(";
                        // For example, PixWidth 0.1 and PixHeight 0.1 give "(0.1 x 0.1 [mm/px])".
                        strView += oFileType.PixWidth.ToString() + " x ";
                        strView += oFileType.PixHeight.ToString();
                        strView += " [mm/px])";
                        lblDetcPxSize.Text = strView;

                        CLS_SETUP.SetDetectorModelCmbBox(cmbDetcModel, strDetcName, emFileTypeSearch.Layer);
                        // Setting -1 may itself raise the model handler. Resetting the remembered
                        // index and calling the helper directly then zeroes the size fields and
                        // locks the panel whether or not that event fired.
                        cmbDetcModel.SelectedIndex = -1;
                        m_iBeforeValueModel = -1;
                        cmbDetectorModel_SelectedIndexChanged();

                        initDetectorFileType(strDetcName);
                        // The new file-type list starts unselected, and its remembered index is
                        // reset to match.
                        cmbDetcFileType.SelectedIndex = -1;
                        m_iBeforeValueFileType = -1;
                    }
                }
                // Stored even when the selection is -1 or the lookup failed, so the same index is
                // not processed twice.
                m_iBeforeValueName = cmbDetcName.SelectedIndex;
            }
        }

        /// <summary>
        /// [検出器モデル]の選択が変わったら物理情報を更新する。
        /// </summary>
        private void cmbDetcModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only on a real change of model index. The helper records the new index itself.
            if (m_iBeforeValueModel != cmbDetcModel.SelectedIndex)
            {
                cmbDetectorModel_SelectedIndexChanged();
            }
        }

        private void cmbDetcFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only remembers the selected file-type index. Nothing else is updated from it.
            if (m_iBeforeValueFileType != cmbDetcFileType.SelectedIndex)
            {
                m_iBeforeValueFileType = cmbDetcFileType.SelectedIndex;
            }
        }


        
        private void btnDetcSet_Click(object sender, EventArgs e)
        {
        }



        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button btnDetcSet;
        private System.Windows.Forms.GroupBox grpDetc;
        private System.Windows.Forms.Label lblDetcPxSize;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.ComboBox cmbDetcName;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Panel pnlDetcCustom;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.NumericUpDown ntbDetcHeight;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.NumericUpDown ntbDetcWidth;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.ComboBox cmbDetcFileType;
        private System.Windows.Forms.ComboBox cmbDetcModel;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDetcSet = new System.Windows.Forms.Button();
            this.grpDetc = new System.Windows.Forms.GroupBox();
            this.label60 = new System.Windows.Forms.Label();
            this.cmbDetcFileType = new System.Windows.Forms.ComboBox();
            this.lblDetcPxSize = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.cmbDetcName = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.pnlDetcCustom = new System.Windows.Forms.Panel();
            this.label57 = new System.Windows.Forms.Label();
            this.ntbDetcHeight = new System.Windows.Forms.NumericUpDown();
            this.label58 = new System.Windows.Forms.Label();
            this.ntbDetcWidth = new System.Windows.Forms.NumericUpDown();
            this.label59 = new System.Windows.Forms.Label();
            this.cmbDetcModel = new System.Windows.Forms.ComboBox();
            this.grpDetc.SuspendLayout();
            this.pnlDetcCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDetcHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDetcWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDetcSet
            // 
            this.btnDetcSet.Location = new System.Drawing.Point(480, 577);
            this.btnDetcSet.Name = "btnDetcSet";
            this.btnDetcSet.Size = new System.Drawing.Size(75, 23);
            this.btnDetcSet.TabIndex = 10;
            this.btnDetcSet.Text = "Set";
            this.btnDetcSet.UseVisualStyleBackColor = true;
            // 
            // grpDetc
            // 
            this.grpDetc.Controls.Add(this.label60);
            this.grpDetc.Controls.Add(this.cmbDetcFileType);
            this.grpDetc.Controls.Add(this.lblDetcPxSize);
            this.grpDetc.Controls.Add(this.label55);
            this.grpDetc.Controls.Add(this.cmbDetcName);
            this.grpDetc.Controls.Add(this.label56);
            this.grpDetc.Controls.Add(this.pnlDetcCustom);
            this.grpDetc.Controls.Add(this.cmbDetcModel);
            this.grpDetc.Location = new System.Drawing.Point(7, 7);
            this.grpDetc.Name = "grpDetc";
            this.grpDetc.Size = new System.Drawing.Size(548, 90);
            this.grpDetc.TabIndex = 9;
            this.grpDetc.TabStop = false;
            this.grpDetc.Text = "Detector";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(332, 22);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(52, 12);
            this.label60.TabIndex = 16;
            this.label60.Text = "File type:";
            // 
            // cmbDetcFileType
            // 
            this.cmbDetcFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetcFileType.FormattingEnabled = true;
            this.cmbDetcFileType.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cmbDetcFileType.Location = new System.Drawing.Point(388, 19);
            this.cmbDetcFileType.Name = "cmbDetcFileType";
            this.cmbDetcFileType.Size = new System.Drawing.Size(75, 20);
            this.cmbDetcFileType.TabIndex = 15;
            // 
            // lblDetcPxSize
            // 
            this.lblDetcPxSize.AutoSize = true;
            this.lblDetcPxSize.Enabled = false;
            this.lblDetcPxSize.Location = new System.Drawing.Point(177, 22);
            this.lblDetcPxSize.Name = "lblDetcPxSize";
            this.lblDetcPxSize.Size = new System.Drawing.Size(140, 12);
            this.lblDetcPxSize.TabIndex = 14;
            this.lblDetcPxSize.Text = "(9.9999x9.9999[mm]/Pixel)";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(7, 22);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(36, 12);
            this.label55.TabIndex = 13;
            this.label55.Text = "Name:";
            // 
            // cmbDetcName
            // 
            this.cmbDetcName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetcName.FormattingEnabled = true;
            this.cmbDetcName.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cmbDetcName.Location = new System.Drawing.Point(48, 19);
            this.cmbDetcName.Name = "cmbDetcName";
            this.cmbDetcName.Size = new System.Drawing.Size(125, 20);
            this.cmbDetcName.TabIndex = 1;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(7, 51);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(37, 12);
            this.label56.TabIndex = 6;
            this.label56.Text = "Model:";
            // 
            // pnlDetcCustom
            // 
            this.pnlDetcCustom.Controls.Add(this.label57);
            this.pnlDetcCustom.Controls.Add(this.ntbDetcHeight);
            this.pnlDetcCustom.Controls.Add(this.label58);
            this.pnlDetcCustom.Controls.Add(this.ntbDetcWidth);
            this.pnlDetcCustom.Controls.Add(this.label59);
            this.pnlDetcCustom.Enabled = false;
            this.pnlDetcCustom.Location = new System.Drawing.Point(205, 45);
            this.pnlDetcCustom.Name = "pnlDetcCustom";
            this.pnlDetcCustom.Size = new System.Drawing.Size(271, 28);
            this.pnlDetcCustom.TabIndex = 4;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(219, 5);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(25, 12);
            this.label57.TabIndex = 13;
            this.label57.Text = "[px]";
            // 
            // ntbDetcHeight
            // 
            this.ntbDetcHeight.Location = new System.Drawing.Point(149, 2);
            this.ntbDetcHeight.Name = "ntbDetcHeight";
            this.ntbDetcHeight.Size = new System.Drawing.Size(55, 19);
            this.ntbDetcHeight.TabIndex = 2;
            this.ntbDetcHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(110, 5);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(38, 12);
            this.label58.TabIndex = 2;
            this.label58.Text = "Height";
            // 
            // ntbDetcWidth
            // 
            this.ntbDetcWidth.Location = new System.Drawing.Point(39, 3);
            this.ntbDetcWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ntbDetcWidth.Name = "ntbDetcWidth";
            this.ntbDetcWidth.Size = new System.Drawing.Size(55, 19);
            this.ntbDetcWidth.TabIndex = 1;
            this.ntbDetcWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbDetcWidth.Value = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(5, 5);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(33, 12);
            this.label59.TabIndex = 0;
            this.label59.Text = "Width";
            // 
            // cmbDetcModel
            // 
            this.cmbDetcModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetcModel.FormattingEnabled = true;
            this.cmbDetcModel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.cmbDetcModel.Location = new System.Drawing.Point(48, 47);
            this.cmbDetcModel.Name = "cmbDetcModel";
            this.cmbDetcModel.Size = new System.Drawing.Size(151, 20);
            this.cmbDetcModel.TabIndex = 3;
            // 
            // uclDetectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDetcSet);
            this.Controls.Add(this.grpDetc);
            this.Name = "uclDetectorControl";
            this.Size = new System.Drawing.Size(968, 713);
            this.grpDetc.ResumeLayout(false);
            this.grpDetc.PerformLayout();
            this.pnlDetcCustom.ResumeLayout(false);
            this.pnlDetcCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDetcHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDetcWidth)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
