using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// シフトモード(シンクロ変速)を設定するFDとRDを選ぶ画面
    /// </summary>
    public class SwitchUnitSelectionPanel : WizardContentPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private Label lblFd;
        private Label lblRd;
        private ComboBox cmbFd;
        private ComboBox cmbRd;
        private LinkLabel lnkAboutShiftMode;
        private IContainer components = null;

        #endregion

        public SwitchUnitSelectionPanel()
        {
            InitializeComponent();
        }

        internal override void OnStart()
        {
            base.OnStart();
            cmbFd.DisplayMember = cmbRd.DisplayMember = "Name";
            cmbFd.DataSource = UnitManager.GetAll(UnitCategory.FD).ToList();
            cmbRd.DataSource = UnitManager.GetAll(UnitCategory.RD).ToList();
            this.RightButtonEnable = cmbFd.Items.Count > 0 && cmbRd.Items.Count > 0;
        }

        private void lnkAboutShiftMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SynchroSetCommon.AboutShiftModeDialog();
        }

        public override void RightButtonClickedHandler()
        {
            this.WizardControl.Next(new SynchromapPanel
            {
                TargetFDUnit = (Unit)cmbFd.SelectedItem,
                TargetRDUnit = (Unit)cmbRd.SelectedItem,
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
            this.lblFd = new Label();
            this.lblRd = new Label();
            this.cmbFd = new ComboBox();
            this.cmbRd = new ComboBox();
            this.lnkAboutShiftMode = new LinkLabel();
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
            this.tableLayoutPanel1.Controls.Add(this.lblFd, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbFd, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRd, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbRd, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lnkAboutShiftMode, 0, 3);
            this.tableLayoutPanel1.SetColumnSpan(this.lnkAboutShiftMode, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            for (int i = 0; i < 4; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // lblFd, lblRd
            // 
            this.lblFd.Anchor = AnchorStyles.Left;
            this.lblFd.AutoSize = true;
            this.lblFd.Name = "lblFd";
            this.lblRd.Anchor = AnchorStyles.Left;
            this.lblRd.AutoSize = true;
            this.lblRd.Name = "lblRd";
            // 
            // cmbFd, cmbRd
            // 
            this.cmbFd.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFd.Name = "cmbFd";
            this.cmbFd.Size = new Size(150, 20);
            this.cmbRd.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRd.Name = "cmbRd";
            this.cmbRd.Size = new Size(150, 20);
            // 
            // lnkAboutShiftMode
            // 
            this.lnkAboutShiftMode.AutoSize = true;
            this.lnkAboutShiftMode.Margin = new Padding(5);
            this.lnkAboutShiftMode.Name = "lnkAboutShiftMode";
            this.lnkAboutShiftMode.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAboutShiftMode_LinkClicked);
            // 
            // SwitchUnitSelectionPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SwitchUnitSelectionPanel";
            this.Size = new Size(351, 310);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
