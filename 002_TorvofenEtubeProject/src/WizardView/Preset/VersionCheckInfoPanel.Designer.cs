namespace Torvofen.EtubeProject.WizardView.Preset {
    partial class VersionCheckInfoPanel {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionCheckInfoPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.btnVersionCheck = new Torvofen.EtubeCommons.LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblMsg1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnVersionCheck, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblMsg1
            // 
            resources.ApplyResources(this.lblMsg1, "lblMsg1");
            this.lblMsg1.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMsg1, 2);
            this.lblMsg1.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblMsg1.Name = "lblMsg1";
            // 
            // btnVersionCheck
            // 
            resources.ApplyResources(this.btnVersionCheck, "btnVersionCheck");
            this.btnVersionCheck.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnVersionCheck.Name = "btnVersionCheck";
            this.btnVersionCheck.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnVersionCheck.UseVisualStyleBackColor = true;
            this.btnVersionCheck.Click += new System.EventHandler(this.btnVersionCheck_Click);
            // 
            // VersionCheckInfoPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "VersionCheckInfo";
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMsg1;
        private Torvofen.EtubeCommons.LogButton btnVersionCheck;
    }
}
