namespace Torvofen.EtubeProject.WizardView.Preset
{
    partial class FirmwareUpdatePanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdatePanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCaption = new System.Windows.Forms.Label();
            this.btnYes = new Torvofen.EtubeCommons.LogButton();
            this.btnNG = new Torvofen.EtubeCommons.LogButton();
            this.lblView_02 = new System.Windows.Forms.Label();
            this.lnkView_01 = new System.Windows.Forms.LinkLabel();
            this.lnkView_02 = new System.Windows.Forms.LinkLabel();
            this.lblView_01 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblCaption, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnYes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnNG, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblView_02, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_01, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_02, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblView_01, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.tableLayoutPanel1.SetColumnSpan(this.lblCaption, 3);
            this.lblCaption.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblCaption.Name = "lblCaption";
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnYes.Name = "btnYes";
            this.btnYes.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNG
            // 
            resources.ApplyResources(this.btnNG, "btnNG");
            this.btnNG.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnNG.Name = "btnNG";
            this.btnNG.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnNG.UseVisualStyleBackColor = true;
            this.btnNG.Click += new System.EventHandler(this.btnNG_Click);
            // 
            // lblView_02
            // 
            resources.ApplyResources(this.lblView_02, "lblView_02");
            this.tableLayoutPanel1.SetColumnSpan(this.lblView_02, 3);
            this.lblView_02.Name = "lblView_02";
            // 
            // lnkView_01
            // 
            resources.ApplyResources(this.lnkView_01, "lnkView_01");
            this.tableLayoutPanel1.SetColumnSpan(this.lnkView_01, 3);
            this.lnkView_01.Name = "lnkView_01";
            this.lnkView_01.TabStop = true;
            this.lnkView_01.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkView_01_LinkClicked);
            // 
            // lnkView_02
            // 
            resources.ApplyResources(this.lnkView_02, "lnkView_02");
            this.tableLayoutPanel1.SetColumnSpan(this.lnkView_02, 3);
            this.lnkView_02.Name = "lnkView_02";
            this.lnkView_02.TabStop = true;
            this.lnkView_02.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkView_02_LinkClicked);
            // 
            // lblView_01
            // 
            resources.ApplyResources(this.lblView_01, "lblView_01");
            this.tableLayoutPanel1.SetColumnSpan(this.lblView_01, 3);
            this.lblView_01.Name = "lblView_01";
            // 
            // FirmwareUpdatePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "FirmwareUpdatePanel";
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCaption;
        private Torvofen.EtubeCommons.LogButton btnYes;
        private Torvofen.EtubeCommons.LogButton btnNG;
        private System.Windows.Forms.Label lblView_01;
        private System.Windows.Forms.Label lblView_02;
        private System.Windows.Forms.LinkLabel lnkView_01;
        private System.Windows.Forms.LinkLabel lnkView_02;
    }
}
