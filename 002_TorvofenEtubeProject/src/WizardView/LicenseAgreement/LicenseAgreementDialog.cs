using System;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Service;

namespace Torvofen.EtubeProject.WizardView.LicenseAgreement
{
    /// <summary>
    /// 機能追加のソフトウェア使用許諾(ファームウェア更新の同意書)の確認ダイアログ。
    /// 同意書はリンクから開く。「同意する」を選んでOKを押したときだけDialogResult.OKで閉じ、
    /// 「同意しない」でOKを押したときとキャンセルはDialogResult.Cancelで閉じる。
    /// OKは「同意する/同意しない」のどちらかを選ぶまで押せない。
    /// </summary>
    public class LicenseAgreementDialog : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private LinkLabel lnkAgreement;
        private RadioButton rdoAgree;
        private RadioButton rdoDisagree;
        private FlowLayoutPanel buttons;
        private LogButton btnOk;
        private LogButton btnCancel;

        public LicenseAgreementDialog()
        {
            InitializeComponent();
        }

        private void DoLoad(object sender, EventArgs e)
        {
            Text = GetLocalText(":Text");
            lblMessage.Text = string.Format(GetLocalText(lblMessage.Name), GetCommonText("AddSoftwareUseConsent"));
            lnkAgreement.Text = GetCommonText("AddSoftwareUseConsent");
            rdoAgree.Text = GetLocalText(rdoAgree.Name);
            rdoDisagree.Text = GetLocalText(rdoDisagree.Name);
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");
            btnOk.Enabled = false;
        }

        // 同意書を開く
        private void lnkAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FunctionAgreementService.Open();
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = rdoAgree.Checked || rdoDisagree.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = rdoAgree.Checked ? DialogResult.OK : DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.lnkAgreement = new LinkLabel();
            this.rdoAgree = new RadioButton();
            this.rdoDisagree = new RadioButton();
            this.buttons = new FlowLayoutPanel();
            this.btnOk = new LogButton();
            this.btnCancel = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lnkAgreement, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rdoAgree, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.rdoDisagree, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttons, 0, 4);
            this.tableLayoutPanel1.Location = new Point(8, 30);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.MaximumSize = new Size(360, 0);
            this.lblMessage.Name = "lblMessage";
            //
            // lnkAgreement
            //
            this.lnkAgreement.AutoSize = true;
            this.lnkAgreement.Name = "lnkAgreement";
            this.lnkAgreement.TabStop = true;
            this.lnkAgreement.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAgreement_LinkClicked);
            //
            // rdoAgree, rdoDisagree
            //
            this.rdoAgree.AutoSize = true;
            this.rdoAgree.Name = "rdoAgree";
            this.rdoAgree.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            this.rdoDisagree.AutoSize = true;
            this.rdoDisagree.Name = "rdoDisagree";
            this.rdoDisagree.CheckedChanged += new EventHandler(this.rdo_CheckedChanged);
            //
            // buttons
            //
            this.buttons.AutoSize = true;
            this.buttons.Controls.Add(this.btnOk);
            this.buttons.Controls.Add(this.btnCancel);
            this.buttons.Name = "buttons";
            this.btnOk.Name = "btnOk";
            this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            //
            // LicenseAgreementDialog
            //
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LicenseAgreementDialog";
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
