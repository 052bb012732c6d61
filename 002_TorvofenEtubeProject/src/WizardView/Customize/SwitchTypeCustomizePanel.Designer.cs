using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using Torvofen.EtubeCommons;
using System.Resources;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary> Switch Type Customize Panel </summary>
    partial class SwitchTypeCustomizePanel
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        #region "Windows Form Designer generated code"

        /// <summary> InitializeComponent </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchTypeCustomizePanel));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnChangeToShift = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnChangeToAssist = new System.Windows.Forms.Button();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnChangeToShift, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnChangeToAssist, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnChangeToShift
            // 
            resources.ApplyResources(this.btnChangeToShift, "btnChangeToShift");
            this.btnChangeToShift.Name = "btnChangeToShift";
            this.btnChangeToShift.UseVisualStyleBackColor = true;
            this.btnChangeToShift.Click += new System.EventHandler(this.btnChangeToShift_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.label2.MaximumSize = new System.Drawing.Size(331, 0);
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.label1.MaximumSize = new System.Drawing.Size(331, 0);
            this.label1.Name = "label1";
            // 
            // btnChangeToAssist
            // 
            resources.ApplyResources(this.btnChangeToAssist, "btnChangeToAssist");
            this.btnChangeToAssist.Name = "btnChangeToAssist";
            this.btnChangeToAssist.UseVisualStyleBackColor = true;
            this.btnChangeToAssist.Click += new System.EventHandler(this.btnChangeToAssist_Click);
            // 
            // SwitchTypeCustomizePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this, "$this");
            this.Name = "SwitchTypeCustomizePanel";
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary> tableLayoutPanel2 </summary>
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary> label2 </summary>
        private Label label2;
        /// <summary> label1 </summary>
        private Label label1;
        /// <summary> btnChangeToAssist </summary>
        private Button btnChangeToAssist;
        /// <summary> btnChangeToShift </summary>
        private Button btnChangeToShift;
    }
}
