/*
 * Dialog that collects a proxy user ID and password and exposes the raw text box contents through
 * ProxyUserID and ProxyPassword. At load time, captions are filled from localized text keyed by
 * control names. The OK and Cancel buttons, also bound to Enter and Escape, set DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
	public class ProxyUserInputDialog : DialogBase
	{
		private TextBox txtPassword;

		private LogButton btnOk;

		private LogButton btnCancel;

		private Label lblUserID;

		private TableLayoutPanel tableLayoutPanel1;

		private TextBox txtUserID;

		private Label lblPassword;

		public string ProxyUserID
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

		public string ProxyPassword
		{
			get
			{
				return txtPassword.Text;
			}
			set
			{
				txtPassword.Text = value;
			}
		}

		private IContainer components = null;

		public ProxyUserInputDialog()
		{
			InitializeComponent();
		}

		private void ProxyUserInputDialog_Load(object sender, EventArgs e)
		{
			base.Text = GetLocalText(":Text");
			lblUserID.Text = GetLocalText(lblUserID.Name);
			lblPassword.Text = GetLocalText(lblPassword.Name);
			btnOk.Text = GetCommonText("OK");
			btnCancel.Text = GetCommonText("Cancel");
		}

		private void ProxyUserInputDialog_Shown(object sender, EventArgs e)
		{
			// Runs after load and the first layout, so the size reached then becomes the upper
			// limit and the user cannot enlarge the dialog.
			base.MaximumSize = base.Size;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Assigning DialogResult closes a dialog shown with ShowDialog, after which the caller
			// reads the entered values.
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void ProxyUserInputDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyUserInputDialog));
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOk = new Torvofen.EtubeCommons.LogButton();
			this.btnCancel = new Torvofen.EtubeCommons.LogButton();
			this.lblUserID = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.txtUserID = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtPassword
			// 
			resources.ApplyResources(this.txtPassword, "txtPassword");
			this.tableLayoutPanel1.SetColumnSpan(this.txtPassword, 3);
			this.txtPassword.Name = "txtPassword";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblUserID
			// 
			resources.ApplyResources(this.lblUserID, "lblUserID");
			this.lblUserID.BackColor = System.Drawing.Color.Transparent;
			this.lblUserID.Name = "lblUserID";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.Controls.Add(this.txtUserID, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblPassword, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.btnCancel, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.btnOk, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblUserID, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtPassword, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// txtUserID
			// 
			resources.ApplyResources(this.txtUserID, "txtUserID");
			this.tableLayoutPanel1.SetColumnSpan(this.txtUserID, 3);
			this.txtUserID.Name = "txtUserID";
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.BackColor = System.Drawing.Color.Transparent;
			this.lblPassword.Name = "lblPassword";
			// 
			// ProxyUserInputDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ProxyUserInputDialog";
			this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.Load += new System.EventHandler(this.ProxyUserInputDialog_Load);
			this.Shown += new System.EventHandler(this.ProxyUserInputDialog_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProxyUserInputDialog_FormClosing);
			this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
