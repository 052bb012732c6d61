using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// サイクルコンピューターの時刻設定を選ぶダイアログ(PCの時刻、指定時刻、設定しない)
    /// </summary>
    public class ScTimeDialog : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton rdoPcTime;
        private RadioButton rdoSpecifiedTime;
        private RadioButton rdoDontSet;
        private DateTimePicker dtpTime;
        private LogButton btnOk;
        private LogButton btnCancel;
        private IContainer components = null;

        public ScTimeDialog()
        {
            InitializeComponent();
            this.InitialTime = DateTime.Now;
        }

        /// <summary>
        /// 選ばれた設定(ScSettingHelper.ParameterNamesのいずれか)
        /// </summary>
        public string SettingParameter { get; set; }

        /// <summary>指定時刻の初期値</summary>
        public DateTime InitialTime { get; set; }

        /// <summary>指定された時刻(指定時刻のときだけ意味を持つ)</summary>
        public DateTime SettingTime { get; private set; }

        private void ScTimeDialog_Load(object sender, EventArgs e)
        {
            base.Text = GetCommonText("Time");
            rdoPcTime.Text = GetCommonText(ScSettingHelper.ParameterNames.PcTime);
            rdoSpecifiedTime.Text = GetCommonText(ScSettingHelper.ParameterNames.SpecifiedTime);
            rdoDontSet.Text = GetCommonText(ScSettingHelper.ParameterNames.DontSet);
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");

            dtpTime.Value = this.InitialTime;
            rdoSpecifiedTime.Checked = this.SettingParameter == ScSettingHelper.ParameterNames.SpecifiedTime;
            rdoDontSet.Checked = this.SettingParameter == ScSettingHelper.ParameterNames.DontSet;
            rdoPcTime.Checked = !rdoSpecifiedTime.Checked && !rdoDontSet.Checked;
            dtpTime.Enabled = rdoSpecifiedTime.Checked;
        }

        private void rdoSpecifiedTime_CheckedChanged(object sender, EventArgs e)
        {
            dtpTime.Enabled = rdoSpecifiedTime.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.SettingParameter = rdoSpecifiedTime.Checked ? ScSettingHelper.ParameterNames.SpecifiedTime
                : rdoDontSet.Checked ? ScSettingHelper.ParameterNames.DontSet
                : ScSettingHelper.ParameterNames.PcTime;
            this.SettingTime = dtpTime.Value;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            this.rdoPcTime = new RadioButton();
            this.rdoSpecifiedTime = new RadioButton();
            this.rdoDontSet = new RadioButton();
            this.dtpTime = new DateTimePicker();
            this.btnOk = new LogButton();
            this.btnCancel = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.rdoPcTime, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoSpecifiedTime, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.dtpTime, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.rdoDontSet, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 4);
            this.tableLayoutPanel1.Location = new Point(6, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.Size = new Size(351, 150);
            // 
            // rdoPcTime, rdoSpecifiedTime, rdoDontSet
            // 
            this.rdoPcTime.AutoSize = true;
            this.rdoPcTime.Name = "rdoPcTime";
            this.rdoSpecifiedTime.AutoSize = true;
            this.rdoSpecifiedTime.Name = "rdoSpecifiedTime";
            this.rdoSpecifiedTime.CheckedChanged += new EventHandler(this.rdoSpecifiedTime_CheckedChanged);
            this.rdoDontSet.AutoSize = true;
            this.rdoDontSet.Name = "rdoDontSet";
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Margin = new Padding(20, 3, 3, 3);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new Size(180, 19);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Right;
            this.btnOk.Name = "btnOk";
            this.btnOk.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnOk.Size = new Size(90, 25);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCancel.Size = new Size(90, 25);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ScTimeDialog
            // 
            this.ClientSize = new Size(363, 184);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ScTimeDialog";
            this.Load += new EventHandler(this.ScTimeDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
