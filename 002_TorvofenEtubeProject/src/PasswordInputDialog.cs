using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
	/// <summary>
	/// 隠し設定を有効にするためのパスワード入力ダイアログ。
	/// ユーザーIDごとのパスワードのハッシュと一致したときだけOKで閉じる。
	/// </summary>
	public class PasswordInputDialog : DialogBase
	{
		/// <summary>
		/// ユーザーIDごとのパスワードのハッシュ(MD5)。隠された値で、ここには置かない。
		/// </summary>
		private static readonly IDictionary<string, string> passwordHashes = new Dictionary<string, string>();

		private TableLayoutPanel tableLayoutPanel1;

		private Label lblUserID;

		private TextBox txtUserID;

		private Label lblPassword;

		private TextBox txtPassword;

		private LogButton btnOk;

		private LogButton btnCancel;

		private IContainer components = null;

		public PasswordInputDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// パスワードを確かめるユーザーID
		/// </summary>
		public string PasswordUserID
		{
			get
			{
				return txtUserID.Text;
			}
			set
			{
				txtUserID.Text = value;
			}
		}

		private void PasswordInputDialog_Load(object sender, EventArgs e)
		{
			base.Text = GetLocalText(":Text");
			lblUserID.Text = GetLocalText(lblUserID.Name);
			lblPassword.Text = GetLocalText(lblPassword.Name);
			btnOk.Text = GetCommonText("OK");
			btnCancel.Text = GetCommonText("Cancel");
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string hash;
			if (passwordHashes.TryGetValue(PasswordUserID, out hash) && hash == HashUtils.GetMd5FromString(txtPassword.Text))
			{
				base.DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}
			// パスワードが違う
			MessageDialog.ShowWarning(GetLocalText("Msg1"));
			txtPassword.Text = string.Empty;
			txtPassword.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lblUserID = new Label();
			this.txtUserID = new TextBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.btnOk = new LogButton();
			this.btnCancel = new LogButton();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblUserID, lblPassword
			// 
			foreach (Label label in new[] { this.lblUserID, this.lblPassword })
			{
				label.AutoSize = true;
				label.Anchor = AnchorStyles.Left;
				label.BackColor = Color.Transparent;
			}
			this.lblUserID.Name = "lblUserID";
			this.lblPassword.Name = "lblPassword";
			// 
			// txtUserID
			// 
			this.txtUserID.Dock = DockStyle.Fill;
			this.txtUserID.Name = "txtUserID";
			this.txtUserID.ReadOnly = true;
			this.txtUserID.TabStop = false;
			// 
			// txtPassword
			// 
			this.txtPassword.Dock = DockStyle.Fill;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Name = "btnOk";
			this.btnOk.MinimumSize = new Size(80, 22);
			this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
			this.btnOk.TabIndex = 1;
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.MinimumSize = new Size(80, 22);
			this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = Color.White;
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.lblUserID, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtUserID, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblPassword, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.txtPassword, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.btnOk, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 2);
			this.tableLayoutPanel1.SetColumnSpan(this.txtUserID, 3);
			this.tableLayoutPanel1.SetColumnSpan(this.txtPassword, 3);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(10, 30, 10, 10);
			this.tableLayoutPanel1.RowCount = 3;
			// 
			// PasswordInputDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(380, 150);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "PasswordInputDialog";
			this.Load += new EventHandler(this.PasswordInputDialog_Load);
			this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
