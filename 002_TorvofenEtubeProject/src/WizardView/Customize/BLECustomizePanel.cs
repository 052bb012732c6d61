using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// ワイヤレスユニットのBLE名とパスキーを入力する画面
    /// </summary>
    public class BLECustomizePanel : WizardContentPanel
    {
        /// <summary>BLE名の最大文字数(前半6文字と後半2文字)</summary>
        private const int MaxNameLength = 8;

        /// <summary>パスキーの桁数</summary>
        private const int PassKeyLength = 6;

        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private Label lblName;
        private TextBox txtName;
        private Label lblPassKey;
        private TextBox txtPassKey;
        private IContainer components = null;

        #endregion

        /// <summary>対象のワイヤレスユニット</summary>
        public Unit TargetUnit { get; set; }

        /// <summary>読み込んだBLE名の前半(6バイト)</summary>
        public byte[] BLE1 { get; set; }

        /// <summary>読み込んだBLE名の後半(先頭2バイトが有効)</summary>
        public byte[] BLE2 { get; set; }

        public BLECustomizePanel()
        {
            InitializeComponent();
        }

        internal override void OnStart()
        {
            base.OnStart();
            this.txtName.Text = ToText(this.BLE1) + ToText(this.BLE2);
        }

        private static string ToText(byte[] data)
        {
            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }

        /// <summary>
        /// 入力を確かめて設定中画面へ進む。BLE名は1〜8文字の英数字、パスキーは空か6桁の数字。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            var name = this.txtName.Text;
            var passKey = this.txtPassKey.Text;
            if (name.Length == 0 || name.Length > MaxNameLength || !name.All(c => c < 0x80 && char.IsLetterOrDigit(c)))
            {
                MessageDialog.ShowWarning(GetLocalText("Msg1"));
                return;
            }
            if (passKey.Length != 0 && (passKey.Length != PassKeyLength || !passKey.All(char.IsDigit)))
            {
                MessageDialog.ShowWarning(GetLocalText("Msg2"));
                return;
            }
            this.WizardControl.Next(new BLESetProgessPanel
            {
                TargetUnit = this.TargetUnit,
                BLE = name,
                BLE1 = ToText(this.BLE1),
                BLE2 = ToText(this.BLE2),
                PassKey = passKey,
            });
        }

        #region Component Designer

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
            this.lblMessage = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblPassKey = new Label();
            this.txtPassKey = new TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.lblMessage, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPassKey, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtPassKey, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // lblName, lblPassKey
            // 
            this.lblName.Anchor = AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Name = "lblName";
            this.lblPassKey.Anchor = AnchorStyles.Left;
            this.lblPassKey.AutoSize = true;
            this.lblPassKey.Name = "lblPassKey";
            // 
            // txtName, txtPassKey
            // 
            this.txtName.MaxLength = MaxNameLength;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(150, 19);
            this.txtPassKey.MaxLength = PassKeyLength;
            this.txtPassKey.Name = "txtPassKey";
            this.txtPassKey.Size = new Size(150, 19);
            // 
            // BLECustomizePanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BLECustomizePanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
