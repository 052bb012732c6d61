namespace Torvofen.EtubeProject.WizardView.Preset
{
    partial class DuAssistModeDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuAssistModeDialog));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblAssistPattern = new System.Windows.Forms.Label();
            this.cmbBoost = new Torvofen.EtubeCommons.ComboBoxEx();
            this.cmbAssitMode = new Torvofen.EtubeCommons.ComboBoxEx();
            this.cmbTrail = new Torvofen.EtubeCommons.ComboBoxEx();
            this.cmbEco = new Torvofen.EtubeCommons.ComboBoxEx();
            this.lblBoost = new System.Windows.Forms.Label();
            this.lblTrail = new System.Windows.Forms.Label();
            this.lblEco = new System.Windows.Forms.Label();
            this.btnOK = new Torvofen.EtubeCommons.LogButton();
            this.btnCancel = new Torvofen.EtubeCommons.LogButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblAssistPattern, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbBoost, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbAssitMode, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbTrail, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbEco, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblBoost, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTrail, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblEco, 2, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(350, 145);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblAssistPattern
            // 
            this.lblAssistPattern.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblAssistPattern.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblAssistPattern, 2);
            this.lblAssistPattern.Location = new System.Drawing.Point(3, 4);
            this.lblAssistPattern.Name = "lblAssistPattern";
            this.lblAssistPattern.Padding = new System.Windows.Forms.Padding(3);
            this.lblAssistPattern.Size = new System.Drawing.Size(170, 18);
            this.lblAssistPattern.TabIndex = 0;
            this.lblAssistPattern.Text = "ライディングキャラクタリスティック";
            // 
            // cmbBoost
            // 
            this.cmbBoost.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbBoost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoost.FormattingEnabled = true;
            this.cmbBoost.Location = new System.Drawing.Point(241, 29);
            this.cmbBoost.Name = "cmbBoost";
            this.cmbBoost.Size = new System.Drawing.Size(106, 20);
            this.cmbBoost.TabIndex = 3;
            // 
            // cmbAssitMode
            // 
            this.cmbAssitMode.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.cmbAssitMode, 2);
            this.cmbAssitMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAssitMode.FormattingEnabled = true;
            this.cmbAssitMode.Location = new System.Drawing.Point(186, 3);
            this.cmbAssitMode.Margin = new System.Windows.Forms.Padding(10, 3, 2, 3);
            this.cmbAssitMode.Name = "cmbAssitMode";
            this.cmbAssitMode.Size = new System.Drawing.Size(162, 20);
            this.cmbAssitMode.TabIndex = 1;
            // 
            // cmbTrail
            // 
            this.cmbTrail.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbTrail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrail.FormattingEnabled = true;
            this.cmbTrail.Location = new System.Drawing.Point(241, 55);
            this.cmbTrail.Name = "cmbTrail";
            this.cmbTrail.Size = new System.Drawing.Size(106, 20);
            this.cmbTrail.TabIndex = 5;
            // 
            // cmbEco
            // 
            this.cmbEco.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbEco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEco.FormattingEnabled = true;
            this.cmbEco.Location = new System.Drawing.Point(241, 81);
            this.cmbEco.Name = "cmbEco";
            this.cmbEco.Size = new System.Drawing.Size(106, 20);
            this.cmbEco.TabIndex = 7;
            // 
            // lblBoost
            // 
            this.lblBoost.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblBoost.AutoSize = true;
            this.lblBoost.Location = new System.Drawing.Point(179, 33);
            this.lblBoost.Name = "lblBoost";
            this.lblBoost.Padding = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.lblBoost.Size = new System.Drawing.Size(56, 12);
            this.lblBoost.TabIndex = 2;
            this.lblBoost.Text = "BOOST";
            // 
            // lblTrail
            // 
            this.lblTrail.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTrail.AutoSize = true;
            this.lblTrail.Location = new System.Drawing.Point(179, 59);
            this.lblTrail.Name = "lblTrail";
            this.lblTrail.Padding = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.lblTrail.Size = new System.Drawing.Size(56, 12);
            this.lblTrail.TabIndex = 4;
            this.lblTrail.Text = "TRAIL";
            // 
            // lblEco
            // 
            this.lblEco.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblEco.AutoSize = true;
            this.lblEco.Location = new System.Drawing.Point(179, 85);
            this.lblEco.Name = "lblEco";
            this.lblEco.Padding = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.lblEco.Size = new System.Drawing.Size(56, 12);
            this.lblEco.TabIndex = 6;
            this.lblEco.Text = "ECO";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(181, 10);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 16, 3, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOK.Size = new System.Drawing.Size(80, 22);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(263, 10);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 16, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCancel.Size = new System.Drawing.Size(80, 22);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 4);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Location = new System.Drawing.Point(5, 107);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 35);
            this.panel1.TabIndex = 10;
            // 
            // DuAssistModeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(363, 177);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.MaximumSize = new System.Drawing.Size(363, 177);
            this.Name = "DuAssistModeDialog";
            this.Text = "ライディングキャラクタリスティック";
            this.Load += new System.EventHandler(this.DoLoad);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblAssistPattern;
        private Torvofen.EtubeCommons.ComboBoxEx cmbBoost;
        private Torvofen.EtubeCommons.ComboBoxEx cmbAssitMode;
        private Torvofen.EtubeCommons.ComboBoxEx cmbTrail;
        private Torvofen.EtubeCommons.ComboBoxEx cmbEco;
        private System.Windows.Forms.Label lblBoost;
        private System.Windows.Forms.Label lblTrail;
        private System.Windows.Forms.Label lblEco;
        private Torvofen.EtubeCommons.LogButton btnCancel;
        private Torvofen.EtubeCommons.LogButton btnOK;
        private System.Windows.Forms.Panel panel1;
    }
}
