namespace Torvofen.EtubeProject.WizardView.Customize
{
    partial class SusClassCustomizePanel
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SusClassCustomizePanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCaption = new System.Windows.Forms.Label();
            this.grpSmMu71 = new System.Windows.Forms.GroupBox();
            this.rdo71CD = new System.Windows.Forms.RadioButton();
            this.rdo71CTD = new System.Windows.Forms.RadioButton();
            this.grpSmMu76 = new System.Windows.Forms.GroupBox();
            this.rdo76CTDDISH = new System.Windows.Forms.RadioButton();
            this.rdo76CTDBV = new System.Windows.Forms.RadioButton();
            this.rdo76CD = new System.Windows.Forms.RadioButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpSmMu71.SuspendLayout();
            this.grpSmMu76.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCaption, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grpSmMu71, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.grpSmMu76, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblCaption.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblCaption.Name = "lblCaption";
            // 
            // grpSmMu71
            // 
            this.grpSmMu71.Controls.Add(this.rdo71CD);
            this.grpSmMu71.Controls.Add(this.rdo71CTD);
            resources.ApplyResources(this.grpSmMu71, "grpSmMu71");
            this.grpSmMu71.Name = "grpSmMu71";
            this.grpSmMu71.TabStop = false;
            // 
            // rdo71CD
            // 
            resources.ApplyResources(this.rdo71CD, "rdo71CD");
            this.rdo71CD.Name = "rdo71CD";
            this.rdo71CD.TabStop = true;
            this.rdo71CD.UseVisualStyleBackColor = true;
            this.rdo71CD.CheckedChanged += new System.EventHandler(this.radioShiftCnt_CheckedChanged);
            // 
            // rdo71CTD
            // 
            resources.ApplyResources(this.rdo71CTD, "rdo71CTD");
            this.rdo71CTD.Name = "rdo71CTD";
            this.rdo71CTD.TabStop = true;
            this.rdo71CTD.UseVisualStyleBackColor = true;
            this.rdo71CTD.CheckedChanged += new System.EventHandler(this.radioShiftCnt_CheckedChanged);
            // 
            // grpSmMu76
            // 
            this.grpSmMu76.Controls.Add(this.rdo76CTDDISH);
            this.grpSmMu76.Controls.Add(this.rdo76CTDBV);
            this.grpSmMu76.Controls.Add(this.rdo76CD);
            resources.ApplyResources(this.grpSmMu76, "grpSmMu76");
            this.grpSmMu76.Name = "grpSmMu76";
            this.grpSmMu76.TabStop = false;
            // 
            // rdo76CTDDISH
            // 
            resources.ApplyResources(this.rdo76CTDDISH, "rdo76CTDDISH");
            this.rdo76CTDDISH.Name = "rdo76CTDDISH";
            this.rdo76CTDDISH.TabStop = true;
            this.rdo76CTDDISH.UseVisualStyleBackColor = true;
            this.rdo76CTDDISH.CheckedChanged += new System.EventHandler(this.radioShiftCnt_CheckedChanged);
            // 
            // rdo76CTDBV
            // 
            resources.ApplyResources(this.rdo76CTDBV, "rdo76CTDBV");
            this.rdo76CTDBV.Name = "rdo76CTDBV";
            this.rdo76CTDBV.TabStop = true;
            this.rdo76CTDBV.UseVisualStyleBackColor = true;
            this.rdo76CTDBV.CheckedChanged += new System.EventHandler(this.radioShiftCnt_CheckedChanged);
            // 
            // rdo76CD
            // 
            resources.ApplyResources(this.rdo76CD, "rdo76CD");
            this.rdo76CD.Name = "rdo76CD";
            this.rdo76CD.TabStop = true;
            this.rdo76CD.UseVisualStyleBackColor = true;
            this.rdo76CD.CheckedChanged += new System.EventHandler(this.radioShiftCnt_CheckedChanged);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // SusClassCustomizePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "SusClassCustomizePanel";
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grpSmMu71.ResumeLayout(false);
            this.grpSmMu71.PerformLayout();
            this.grpSmMu76.ResumeLayout(false);
            this.grpSmMu76.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.GroupBox grpSmMu71;
        private System.Windows.Forms.RadioButton rdo71CD;
        private System.Windows.Forms.RadioButton rdo71CTD;
        private System.Windows.Forms.GroupBox grpSmMu76;
        private System.Windows.Forms.RadioButton rdo76CTDDISH;
        private System.Windows.Forms.RadioButton rdo76CTDBV;
        private System.Windows.Forms.RadioButton rdo76CD;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
