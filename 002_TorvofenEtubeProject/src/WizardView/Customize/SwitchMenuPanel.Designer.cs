namespace Torvofen.EtubeProject.WizardView.Customize
{
    partial class SwitchMenuPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchMenuPanel));
            this.btnSwitchType = new Torvofen.EtubeCommons.LogButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSwitchSetting = new Torvofen.EtubeCommons.LogButton();
            this.btnSusSwitch = new Torvofen.EtubeCommons.LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSwitchType
            // 
            resources.ApplyResources(this.btnSwitchType, "btnSwitchType");
            this.btnSwitchType.MaximumSize = new System.Drawing.Size(331, 0);
            this.btnSwitchType.MinimumSize = new System.Drawing.Size(331, 30);
            this.btnSwitchType.Name = "btnSwitchType";
            this.btnSwitchType.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSwitchType.UseVisualStyleBackColor = true;
            this.btnSwitchType.Click += new System.EventHandler(this.btnSwitchType_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnSwitchType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSwitchSetting, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSusSwitch, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnSwitchSetting
            // 
            resources.ApplyResources(this.btnSwitchSetting, "btnSwitchSetting");
            this.btnSwitchSetting.Name = "btnSwitchSetting";
            this.btnSwitchSetting.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSwitchSetting.UseVisualStyleBackColor = true;
            this.btnSwitchSetting.Click += new System.EventHandler(this.btnSwitchSetting_Click);
            // 
            // btnSusSwitch
            // 
            resources.ApplyResources(this.btnSusSwitch, "btnSusSwitch");
            this.btnSusSwitch.Name = "btnSusSwitch";
            this.btnSusSwitch.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSusSwitch.UseVisualStyleBackColor = true;
            this.btnSusSwitch.Click += new System.EventHandler(this.btnSusSwitch_Click);
            // 
            // SwitchMenuPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "SwitchMenuPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private Torvofen.EtubeCommons.LogButton btnSwitchType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torvofen.EtubeCommons.LogButton btnSwitchSetting;
        private Torvofen.EtubeCommons.LogButton btnSusSwitch;
    }
}
