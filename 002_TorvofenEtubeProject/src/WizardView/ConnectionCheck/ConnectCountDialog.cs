using System;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// 接続台数選択ダイアログ。カテゴリー選択で、複数台つなげるカテゴリーの台数を選ぶ。
    /// </summary>
    public class ConnectCountDialog : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private ComboBox cmbConnectCount;
        private LogButton btnOk;
        private LogButton btnCancel;

        public ConnectCountDialog()
        {
            InitializeComponent();
            MaxConnectCount = 1;
            SelectedConnectCount = 1;
        }

        /// <summary>台数を選ぶカテゴリーの名前</summary>
        public string TargetName { get; set; }

        /// <summary>接続できる最大台数</summary>
        public int MaxConnectCount { get; set; }

        /// <summary>選んだ台数(初期値は表示時に選ばれている台数)</summary>
        public int SelectedConnectCount { get; set; }

        private void DoLoad(object sender, EventArgs e)
        {
            Text = GetLocalText(":Text");
            lblMessage.Text = string.Format(GetLocalText("lblMessage"), TargetName);
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");
            for (int i = 1; i <= MaxConnectCount; i++)
            {
                cmbConnectCount.Items.Add(i);
            }
            cmbConnectCount.SelectedItem = Math.Min(Math.Max(SelectedConnectCount, 1), MaxConnectCount);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedConnectCount = (int)cmbConnectCount.SelectedItem;
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.cmbConnectCount = new ComboBox();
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
            this.tableLayoutPanel1.Controls.Add(this.cmbConnectCount, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMessage, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            // 
            // cmbConnectCount
            // 
            this.cmbConnectCount.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbConnectCount.Name = "cmbConnectCount";
            this.cmbConnectCount.Size = new Size(80, 20);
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
            // ConnectCountDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 130);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Name = "ConnectCountDialog";
            this.Padding = new Padding(8, 30, 8, 8);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
