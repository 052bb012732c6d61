using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// ワランティメニュー: a warranty application for the connected units, or the search of the
    /// registered warranties (a record's status, memo and report).
    /// </summary>
    public class WarrantyMenuPanel : WizardContentPanel
    {
        private Label lblMessage;
        private LogButton btnRegist;
        private LogButton btnSearch;

        private IContainer components = null;

        public WarrantyMenuPanel()
        {
            InitializeComponent();
            RightButtonVisible = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            // 申請には接続中のユニットのデータが要る
            btnRegist.Enabled = UnitManager.ConnectedUnitList.Any();
        }

        /// <summary>
        /// 保証申請ボタン
        /// </summary>
        private void btnRegist_Click(object sender, EventArgs e)
        {
            WizardControl.Next(new WarrantyInputPanel());
        }

        /// <summary>
        /// 保証検索ボタン
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            WizardControl.Next(new WarrantySearchPanel());
        }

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
            this.lblMessage = new Label();
            this.btnRegist = new LogButton();
            this.btnSearch = new LogButton();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(331, 40);
            // 
            // btnRegist
            // 
            this.btnRegist.Location = new Point(20, 60);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnRegist.Size = new Size(311, 30);
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new EventHandler(this.btnRegist_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(20, 100);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSearch.Size = new Size(311, 30);
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // WarrantyMenuPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.btnSearch);
            this.Name = "WarrantyMenuPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
        }
    }
}
