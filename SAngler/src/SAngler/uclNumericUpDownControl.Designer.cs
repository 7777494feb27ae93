namespace SAngler
{
    partial class uclNumericUpDownControl
    {
        /// <summary> 
        /// ï¿½Kï¿½vï¿½Èƒfï¿½Uï¿½Cï¿½iï¿½pï¿½Êï¿½ï¿½iï¿½ï¿½ï¿½Ü‚ï¿½B
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// ï¿½gï¿½pï¿½ï¿½ï¿½Â‚ï¿½ï¿½Ùï¿½\ï¿½[ï¿½Xï¿½Ìƒpï¿½ï¿½ï¿½ï¿½ï¿½[ï¿½^ï¿½bï¿½Nï¿½ï¿½ï¿½(ï¿½È‚ï¿½Ø†:ï¿½A
        /// ï¿½jï¿½Î‚ï¿½ï¿½B
        /// </summary>
        /// <param name="disposing">ï¿½Íiï¿½iï¿½Iï¿½uï¿½Wï¿½Fï¿½Nï¿½gï¿½ï¿½ï¿½jï¿½ï¿½È‚ï¿½Ø†:jï¿½ê‡ï¿½Ì‚İƒtï¿½ğ—§‚Ä‚B
        /// OAï¿½j Â‚ï¿½ Â‚È‚ï¿½ÏŠï¿½AÚ°Ş‚Ì”jï¿½Ö‚anjnbj </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// ï¿½fï¿½Uï¿½Cï¿½iï¿½ï¿½ï¿½Tï¿½|ï¿½[ï¿½gï¿½É•Kï¿½vï¿½ÈƒÃƒ\ï¿½bï¿½h - ï¿½{ï¿½ï¿½ï¿½É‚
        /// ï¿½Ä•ÏXï¿½ï¿½ï¿½ÄBß°ÄÚ”È¢ï¿½×ÆŒã˜ˆÓï¿½ï¿½ï¿½ß©(pj0ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½Ä‚
        /// ï¿½ï¿½ï¿½\ï¿½[ï¿½hï¿½Gï¿½^ï¿½Ìİ’ï¿½zj
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtNumericBase = new System.Windows.Forms.TextBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblIncrement = new System.Windows.Forms.Label();
            this.lblTargetValue = new System.Windows.Forms.Label();
            this.lblDigit = new System.Windows.Forms.Label();
            this.ntbEdit = new System.Windows.Forms.NumericUpDown();
            this.tmBtnPush = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ntbEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNumericBase
            // 
            this.txtNumericBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNumericBase.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtNumericBase.Location = new System.Drawing.Point(0, 16);
            this.txtNumericBase.Name = "txtNumericBase";
            this.txtNumericBase.ReadOnly = true;
            this.txtNumericBase.Size = new System.Drawing.Size(20, 21);
            this.txtNumericBase.TabIndex = 0;
            this.txtNumericBase.Text = "1";
            this.txtNumericBase.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnUp
            // 
            this.btnUp.Image = global::SAngler.Properties.Resources.ico_up;
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(20, 15);
            this.btnUp.TabIndex = 1;
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Image = global::SAngler.Properties.Resources.ico_down;
            this.btnDown.Location = new System.Drawing.Point(0, 38);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(20, 15);
            this.btnDown.TabIndex = 2;
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // lblIncrement
            // 
            this.lblIncrement.AutoSize = true;
            this.lblIncrement.Location = new System.Drawing.Point(3, 56);
            this.lblIncrement.Name = "lblIncrement";
            this.lblIncrement.Size = new System.Drawing.Size(67, 12);
            this.lblIncrement.TabIndex = 3;
            this.lblIncrement.Text = "lblIncrement";
            // 
            // lblTargetValue
            // 
            this.lblTargetValue.AutoSize = true;
            this.lblTargetValue.Location = new System.Drawing.Point(3, 68);
            this.lblTargetValue.Name = "lblTargetValue";
            this.lblTargetValue.Size = new System.Drawing.Size(79, 12);
            this.lblTargetValue.TabIndex = 4;
            this.lblTargetValue.Text = "lblTargetValue";
            // 
            // lblDigit
            // 
            this.lblDigit.AutoSize = true;
            this.lblDigit.Location = new System.Drawing.Point(178, 56);
            this.lblDigit.Name = "lblDigit";
            this.lblDigit.Size = new System.Drawing.Size(41, 12);
            this.lblDigit.TabIndex = 5;
            this.lblDigit.Text = "lblDigit";
            // 
            // ntbEdit
            // 
            this.ntbEdit.Location = new System.Drawing.Point(324, 62);
            this.ntbEdit.Name = "ntbEdit";
            this.ntbEdit.Size = new System.Drawing.Size(120, 19);
            this.ntbEdit.TabIndex = 6;
            // 
            // uclNumericUpDownControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ntbEdit);
            this.Controls.Add(this.lblDigit);
            this.Controls.Add(this.lblTargetValue);
            this.Controls.Add(this.lblIncrement);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.txtNumericBase);
            this.Name = "uclNumericUpDownControl";
            this.Size = new System.Drawing.Size(538, 112);
            ((System.ComponentModel.ISupportInitialize)(this.ntbEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtNumericBase;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Label lblIncrement;
        private System.Windows.Forms.Label lblTargetValue;
        private System.Windows.Forms.Label lblDigit;

        private System.Windows.Forms.NumericUpDown ntbEdit;
        private System.Windows.Forms.Timer tmBtnPush;
    }
}
