using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.WizardView.OperationCounter
{
    /// <summary>
    /// 動作回数表示用のスイッチポジション確認パネルクラス
    /// </summary>
    public class SwitchPositionInquiryOpCntPanel : WizardContentPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private RadioButton rbnLeft;
        private RadioButton rbnRight;

        #endregion

        #region Field

        private IContainer components = null;

        #endregion

        #region Constructor

        public SwitchPositionInquiryOpCntPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Method

        /// <summary>
        /// 続けるボタン。選んだ取り付け位置で動作回数を読む。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            WizardControl.Next(new GetOperationCounterPanel() { SwitchPosition = this.rbnLeft.Checked ? SwitchPosition.Left : SwitchPosition.Right });
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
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
            this.rbnLeft = new RadioButton();
            this.rbnRight = new RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rbnLeft, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rbnRight, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // rbnLeft
            // 
            this.rbnLeft.AutoSize = true;
            this.rbnLeft.Checked = true;
            this.rbnLeft.Name = "rbnLeft";
            this.rbnLeft.TabStop = true;
            this.rbnLeft.UseVisualStyleBackColor = true;
            // 
            // rbnRight
            // 
            this.rbnRight.AutoSize = true;
            this.rbnRight.Name = "rbnRight";
            this.rbnRight.UseVisualStyleBackColor = true;
            // 
            // SwitchPositionInquiryOpCntPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SwitchPositionInquiryOpCntPanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
