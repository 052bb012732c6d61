using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証検索画面: searches the registered warranties (WarrantyRepository) by status, user ID and
    /// serial number, and opens the one chosen. Coming back to it searches again, so a changed
    /// status shows.
    /// </summary>
    public class WarrantySearchPanel : WizardContentPanel
    {
        private Label lblStatus;
        private ComboBox cmbStatus;
        private Label lblUserId;
        private TextBox txtUserId;
        private Label lblSerialNumber;
        private TextBox txtSerialNumber;
        private LogButton btnSearch;
        private ListView lvwWarranty;

        private IContainer components = null;

        public WarrantySearchPanel()
        {
            InitializeComponent();
            RightButtonEnable = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            // 先頭は「すべて」、続いて各ステータス
            cmbStatus.Items.Add(GetLocalText("AllStatus"));
            cmbStatus.Items.AddRange(Enum.GetValues(typeof(WarrantyStatus)).Cast<WarrantyStatus>().Select(s => s.DisplayText()).ToArray());
            cmbStatus.SelectedIndex = 0;
            lvwWarranty.Columns.Add(GetLocalText("colReportNo"), 70);
            lvwWarranty.Columns.Add(GetLocalText("colAddDate"), 75);
            lvwWarranty.Columns.Add(GetLocalText("colStatus"), 70);
            lvwWarranty.Columns.Add(GetLocalText("colDefectiveComponent"), 60);
            lvwWarranty.Columns.Add(GetLocalText("colSerialNumber"), 60);
        }

        internal override void OnRestart(WizardContentInfo info)
        {
            base.OnRestart(info);
            Search();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        /// <summary>
        /// 検索する(失敗はWarrantyRepositoryが表示し、一覧は空になる)。
        /// </summary>
        private void Search()
        {
            string searchMode = cmbStatus.SelectedIndex > 0 ? ((WarrantyStatus)(cmbStatus.SelectedIndex - 1)).ToCode() : string.Empty;
            var warranties = WarrantyRepository.GetAll(searchMode, txtUserId.Text, txtSerialNumber.Text);
            lvwWarranty.Items.Clear();
            RightButtonEnable = false;
            if (warranties == null)
            {
                return;
            }
            foreach (WarrantySnapshot warranty in warranties)
            {
                lvwWarranty.Items.Add(new ListViewItem(new[] { warranty.Report_no, warranty.Add_date.ToString("yyyy/MM/dd"), warranty.Warranty_state.DisplayText(), warranty.Defective_component, warranty.Serial_number }));
            }
        }

        private void lvwWarranty_SelectedIndexChanged(object sender, EventArgs e)
        {
            RightButtonEnable = lvwWarranty.SelectedItems.Count == 1;
        }

        /// <summary>
        /// 次へ: the chosen warranty.
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            WizardControl.Next(new WarrantyDetailPanel { Warranty = WarrantyRepository.Get(lvwWarranty.SelectedItems[0].Text) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.cmbStatus = new ComboBox();
            this.lblUserId = new Label();
            this.txtUserId = new TextBox();
            this.lblSerialNumber = new Label();
            this.txtSerialNumber = new TextBox();
            this.btnSearch = new LogButton();
            this.lvwWarranty = new ListView();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(10, 13);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(120, 15);
            // 
            // cmbStatus
            // 
            this.cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStatus.Location = new Point(140, 10);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new Size(201, 20);
            // 
            // lblUserId
            // 
            this.lblUserId.Location = new Point(10, 41);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new Size(120, 15);
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new Point(140, 38);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new Size(201, 19);
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.Location = new Point(10, 69);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new Size(120, 15);
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new Point(140, 66);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new Size(201, 19);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(221, 92);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnSearch.Size = new Size(120, 26);
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // lvwWarranty
            // 
            this.lvwWarranty.FullRowSelect = true;
            this.lvwWarranty.HideSelection = false;
            this.lvwWarranty.Location = new Point(10, 125);
            this.lvwWarranty.MultiSelect = false;
            this.lvwWarranty.Name = "lvwWarranty";
            this.lvwWarranty.Size = new Size(331, 180);
            this.lvwWarranty.View = View.Details;
            this.lvwWarranty.SelectedIndexChanged += new EventHandler(this.lvwWarranty_SelectedIndexChanged);
            // 
            // WarrantySearchPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.lblUserId);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lvwWarranty);
            this.Name = "WarrantySearchPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
        }
    }
}
