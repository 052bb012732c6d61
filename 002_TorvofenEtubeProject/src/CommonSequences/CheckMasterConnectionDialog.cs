using System;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.CommonSequences
{
    /// <summary>
    /// マスターユニット接続確認ダイアログ。マスターユニットをつなぎ直してもらい、OKでマスターユニットが応答するかを確かめる。
    /// </summary>
    public class CheckMasterConnectionDialog : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private LogButton btnOk;
        private LogButton btnCancel;

        public CheckMasterConnectionDialog()
        {
            InitializeComponent();
        }

        /// <summary>マスターユニットが応答したか</summary>
        public bool IsMasterConnected { get; private set; }

        private void DoLoad(object sender, EventArgs e)
        {
            Text = GetLocalText(":Text");
            lblMessage.Text = string.Format(GetLocalText("lblMessage"), UnitManager.Master != null ? UnitManager.Master.UnitSpec.ModelNo : GetCommonText("Master"));
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Unit master = UnitManager.Master;
            Unit answered = master != null ? EtubeDataLinksDccCommand.GetUnit(master.SlotNo) : null;
            IsMasterConnected = answered != null && answered.UnitSpec == master.UnitSpec;
            Cursor = Cursors.Default;
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.btnOk = new LogButton();
            this.btnCancel = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMessage, 3);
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
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOk.Size = new Size(90, 26);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCancel.Size = new Size(90, 26);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CheckMasterConnectionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 140);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Name = "CheckMasterConnectionDialog";
            this.Padding = new Padding(8, 30, 8, 8);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
