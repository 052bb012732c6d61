using System;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// STとSWの接続ユニット数の数え方を示すダイアログ。カテゴリー選択画面が初めて表示されたときには自動で表示され、
    /// 以後表示しない設定(ApplicationSettingsData.ConnectionCheckAutoNotificationDisableFlag)を選べる。
    /// </summary>
    public class ConnectionCountInformationForm : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private CheckBox chkNotShowAgain;
        private LogButton btnOk;

        public ConnectionCountInformationForm()
        {
            InitializeComponent();
            IsShowSettingControl = true;
        }

        /// <summary>「今後表示しない」を表示するか(リンクから開いたときは表示しない)</summary>
        public bool IsShowSettingControl { get; set; }

        private void DoLoad(object sender, EventArgs e)
        {
            Text = GetLocalText(":Text");
            lblMessage.Text = GetLocalText("lblMessage");
            chkNotShowAgain.Text = GetLocalText("chkNotShowAgain");
            btnOk.Text = GetCommonText("OK");
            chkNotShowAgain.Visible = IsShowSettingControl;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (IsShowSettingControl && chkNotShowAgain.Checked)
            {
                ApplicationSettingsDataOperation.GetInstance().Data.ConnectionCheckAutoNotificationDisableFlag = true;
                ApplicationSettingsDataOperation.GetInstance().Save();
            }
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.chkNotShowAgain = new CheckBox();
            this.btnOk = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkNotShowAgain, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMessage, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.MaximumSize = new Size(380, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // chkNotShowAgain
            // 
            this.chkNotShowAgain.AutoSize = true;
            this.chkNotShowAgain.Anchor = AnchorStyles.Left;
            this.chkNotShowAgain.Name = "chkNotShowAgain";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOk.Size = new Size(90, 26);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // ConnectionCountInformationForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(400, 180);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Name = "ConnectionCountInformationForm";
            this.Padding = new Padding(8, 30, 8, 8);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
