using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// シフトモードのフロント(FC)とリア(CS)の歯数パターンを選ぶダイアログ
    /// </summary>
    public class SelectGearteethsDialog : DialogBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblFc;
        private Label lblCs;
        private ComboBox cmbFc;
        private ComboBox cmbCs;
        private LogButton btnOk;
        private LogButton btnCancel;
        private IContainer components = null;

        public SelectGearteethsDialog()
        {
            InitializeComponent();
        }

        /// <summary>対象のFD</summary>
        public UnitSpec TargetFdSpec { get; set; }

        /// <summary>対象のRD(不明ならnull)</summary>
        public UnitSpec TargetRdSpec { get; set; }

        /// <summary>フロント歯数パターン</summary>
        public int FcTeethPtn { get; set; }

        /// <summary>リア歯数パターン</summary>
        public int CsTeethPtn { get; set; }

        private void SelectGearteethsDialog_Load(object sender, EventArgs e)
        {
            base.Text = SynchroSetCommon.GetText(":Text");
            lblFc.Text = SynchroSetCommon.GetText("lblFc");
            lblCs.Text = SynchroSetCommon.GetText("lblCs");
            btnOk.Text = GetCommonText("OK");
            btnCancel.Text = GetCommonText("Cancel");

            List<EtubeTuple<int, string>> fcItems, csItems;
            SynchroSetCommon.CreateGearteethsData(out fcItems, out csItems);
            if (this.TargetFdSpec != null)
            {
                fcItems = SynchroSetCommon.RemoveGearteethsDataFc(this.TargetFdSpec, fcItems);
            }
            if (this.TargetRdSpec != null)
            {
                csItems = SynchroSetCommon.RemoveGearteethsDataCs(this.TargetRdSpec, csItems);
            }
            cmbFc.ValueMember = cmbCs.ValueMember = "Item1";
            cmbFc.DisplayMember = cmbCs.DisplayMember = "Item2";
            cmbFc.DataSource = fcItems;
            cmbCs.DataSource = csItems;
            cmbFc.SelectedValue = this.FcTeethPtn;
            cmbCs.SelectedValue = this.CsTeethPtn;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (cmbFc.SelectedValue != null)
            {
                this.FcTeethPtn = (int)cmbFc.SelectedValue;
            }
            if (cmbCs.SelectedValue != null)
            {
                this.CsTeethPtn = (int)cmbCs.SelectedValue;
            }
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
            this.lblFc = new Label();
            this.lblCs = new Label();
            this.cmbFc = new ComboBox();
            this.cmbCs = new ComboBox();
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
            this.tableLayoutPanel1.Controls.Add(this.lblFc, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbFc, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCs, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbCs, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 2);
            this.tableLayoutPanel1.Location = new Point(6, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.Size = new Size(351, 100);
            // 
            // lblFc, lblCs
            // 
            this.lblFc.Anchor = AnchorStyles.Left;
            this.lblFc.AutoSize = true;
            this.lblFc.Name = "lblFc";
            this.lblCs.Anchor = AnchorStyles.Left;
            this.lblCs.AutoSize = true;
            this.lblCs.Name = "lblCs";
            // 
            // cmbFc, cmbCs
            // 
            this.cmbFc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFc.Name = "cmbFc";
            this.cmbFc.Size = new Size(120, 20);
            this.cmbCs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCs.Name = "cmbCs";
            this.cmbCs.Size = new Size(120, 20);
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
            // SelectGearteethsDialog
            // 
            this.ClientSize = new Size(363, 134);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SelectGearteethsDialog";
            this.Load += new EventHandler(this.SelectGearteethsDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
