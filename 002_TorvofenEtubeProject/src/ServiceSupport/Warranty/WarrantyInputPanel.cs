using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証申請の入力画面: the service report of the application. The company data comes from the
    /// logged-in user's registration (IUser.GetUser); the defective part is one of the connected
    /// units, whose serial number it fills in.
    /// </summary>
    public class WarrantyInputPanel : WizardContentPanel
    {
        private Label lblMessage;
        private TableLayoutPanel tlpInput;
        private TextBox txtCompanyName;
        private TextBox txtCustomerNo;
        private TextBox txtZipCodeTown;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private TextBox txtContactPerson;
        private TextBox txtTelefon;
        private TextBox txtEbikeManufacturer;
        private TextBox txtEbikeModelName;
        private TextBox txtProductionYear;
        private TextBox txtPurchaseDate;
        private ComboBox cmbDefectiveComponent;
        private TextBox txtSerialNumber;
        private TextBox txtDcasSerial;
        private TextBox txtDescriptionError;
        private CheckBox chkDuDefective;

        private IContainer components = null;

        /// <summary>
        /// 不良パーツの候補(接続中のユニット、cmbDefectiveComponentと同じ順)
        /// </summary>
        private List<Unit> units;

        public WarrantyInputPanel()
        {
            InitializeComponent();
            RightButtonEnable = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            units = UnitManager.ConnectedUnitList.ToList();
            cmbDefectiveComponent.Items.AddRange(units.Select(u => u.UnitSpec.ModelNo).ToArray());

            // 保証会社情報; without it the fields stay empty to be filled in
            ServiceSupportCommon.Call(() =>
            {
                GetUserResponse response = ServiceSupportFactory.Create<IUser>().GetUser(ServiceSupportUser.Current.UserId);
                if (response.result.Success && response.data.Length > 0)
                {
                    GetUserResponse.Data user = response.data[0];
                    txtCompanyName.Text = user.company_name;
                    txtCustomerNo.Text = user.customer_no;
                    txtZipCodeTown.Text = user.zip_code;
                    txtAddress1.Text = user.address1;
                    txtAddress2.Text = user.address2;
                    txtContactPerson.Text = user.contact_person;
                    txtTelefon.Text = user.telefon;
                }
            });
        }

        /// <summary>
        /// 不良パーツの選択: its serial number, and a D/U defect when it is the drive unit.
        /// </summary>
        private void cmbDefectiveComponent_SelectedIndexChanged(object sender, EventArgs e)
        {
            Unit unit = units[cmbDefectiveComponent.SelectedIndex];
            txtSerialNumber.Text = unit.SerialNo.ToString();
            chkDuDefective.Checked = unit.UnitSpec.Category == UnitCategory.DU;
            RightButtonEnable = true;
        }

        /// <summary>
        /// 次へ: collects the units' data and registers the application.
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            var ds = new WarrantyDataSet
            {
                UserID = ServiceSupportUser.Current.UserId,
                ETubeProjectVersion = Application.ProductVersion,
                BikeType = ((int)EtubeDataLinksMain.Instance.CurrentBikeType.BikeType).ToString(),
                CompanyName = txtCompanyName.Text,
                CustomerNo = txtCustomerNo.Text,
                ZipCodeTown = txtZipCodeTown.Text,
                Address1 = txtAddress1.Text,
                Address2 = txtAddress2.Text,
                ContactPerson = txtContactPerson.Text,
                Telefon = txtTelefon.Text,
                EbikeManufacturer = txtEbikeManufacturer.Text,
                EbikeModelName = txtEbikeModelName.Text,
                ProductionYear = txtProductionYear.Text,
                PurchaseDate = txtPurchaseDate.Text,
                DefectiveComponent = cmbDefectiveComponent.Text,
                SerialNumber = txtSerialNumber.Text,
                DcasSerial = txtDcasSerial.Text,
                DescriptionError = txtDescriptionError.Text,
            };
            WizardControl.Next(new WarrantyCollectPanel { DataSet = ds, DuDefective = chkDuDefective.Checked });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 入力欄を1行追加する(ラベル名がテキストテーブルのキー)。
        /// </summary>
        private T AddRow<T>(string name, T input) where T : Control
        {
            var label = new Label { Name = "lbl" + name, AutoSize = true, Anchor = AnchorStyles.Left };
            input.Name = (input is ComboBox ? "cmb" : "txt") + name;
            input.Dock = DockStyle.Fill;
            this.tlpInput.Controls.Add(label, 0, this.tlpInput.RowCount);
            this.tlpInput.Controls.Add(input, 1, this.tlpInput.RowCount);
            this.tlpInput.RowCount++;
            return input;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.tlpInput = new TableLayoutPanel();
            this.chkDuDefective = new CheckBox();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(10, 5);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(331, 30);
            // 
            // tlpInput
            // 
            this.tlpInput.AutoScroll = true;
            this.tlpInput.ColumnCount = 2;
            this.tlpInput.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tlpInput.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpInput.Location = new Point(10, 40);
            this.tlpInput.Name = "tlpInput";
            this.tlpInput.RowCount = 0;
            this.tlpInput.Size = new Size(331, 265);
            this.txtCompanyName = AddRow("CompanyName", new TextBox());
            this.txtCustomerNo = AddRow("CustomerNo", new TextBox());
            this.txtZipCodeTown = AddRow("ZipCodeTown", new TextBox());
            this.txtAddress1 = AddRow("Address1", new TextBox());
            this.txtAddress2 = AddRow("Address2", new TextBox());
            this.txtContactPerson = AddRow("ContactPerson", new TextBox());
            this.txtTelefon = AddRow("Telefon", new TextBox());
            this.txtEbikeManufacturer = AddRow("EbikeManufacturer", new TextBox());
            this.txtEbikeModelName = AddRow("EbikeModelName", new TextBox());
            this.txtProductionYear = AddRow("ProductionYear", new TextBox());
            this.txtPurchaseDate = AddRow("PurchaseDate", new TextBox());
            this.cmbDefectiveComponent = AddRow("DefectiveComponent", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.cmbDefectiveComponent.SelectedIndexChanged += new EventHandler(this.cmbDefectiveComponent_SelectedIndexChanged);
            this.txtSerialNumber = AddRow("SerialNumber", new TextBox());
            this.txtDcasSerial = AddRow("DcasSerial", new TextBox());
            this.txtDescriptionError = AddRow("DescriptionError", new TextBox { Multiline = true, Height = 60 });
            // 
            // chkDuDefective
            // 
            this.chkDuDefective.AutoSize = true;
            this.chkDuDefective.Name = "chkDuDefective";
            this.tlpInput.Controls.Add(this.chkDuDefective, 1, this.tlpInput.RowCount++);
            // 
            // WarrantyInputPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.tlpInput);
            this.Name = "WarrantyInputPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
        }
    }
}
