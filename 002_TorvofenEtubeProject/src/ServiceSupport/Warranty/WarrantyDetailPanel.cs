using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using Torvofen.EtubeProject.WizardView;
using GetPresetResponse = Torvofen.EtubeProject.Models.WebApi.ServiceSupport.UpdatePresetResponse;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証情報画面: one warranty with the settings of its unit's previous check
    /// (IWarranty.GetPreset); its status and memo are updated here (IWarranty.UpdateWarranty) and
    /// its report is exported.
    /// </summary>
    public class WarrantyDetailPanel : WizardContentPanel
    {
        private ListView lvwWarranty;
        private Label lblStatus;
        private ComboBox cmbStatus;
        private Label lblMemo;
        private TextBox txtMemo;
        private LogButton btnUpdate;
        private LogButton btnReport;

        private IContainer components = null;

        /// <summary>
        /// 保証情報の表(項目、値)
        /// </summary>
        private DataTable warrantyTable;

        /// <summary>
        /// 表示する保証情報
        /// </summary>
        public WarrantySnapshot Warranty { get; set; }

        public WarrantyDetailPanel()
        {
            InitializeComponent();
            RightButtonVisible = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            warrantyTable = CreateWarrantyTable();
            lvwWarranty.Columns.Add(warrantyTable.Columns[0].Caption, 140);
            lvwWarranty.Columns.Add(warrantyTable.Columns[1].Caption, 170);
            foreach (DataRow row in warrantyTable.Rows)
            {
                lvwWarranty.Items.Add(new ListViewItem(row.ItemArray.Select(v => Convert.ToString(v)).ToArray()));
            }
            cmbStatus.Items.AddRange(Enum.GetValues(typeof(WarrantyStatus)).Cast<WarrantyStatus>().Select(s => s.DisplayText()).ToArray());
            cmbStatus.SelectedIndex = (int)Warranty.Warranty_state;
            txtMemo.Text = Warranty.Warranty_memo;
        }

        /// <summary>
        /// 保証情報の表を作る: the record, the drive unit's settings of a D/U defect, the switches,
        /// and the settings of the previous check where the server has one.
        /// </summary>
        private DataTable CreateWarrantyTable()
        {
            var table = new DataTable();
            table.Columns.Add("Item").Caption = GetLocalText("colItem");
            table.Columns.Add("Value").Caption = GetLocalText("colValue");
            string lang = TextTableLanguage;
            AddRow(table, "Report_no", Warranty.Report_no);
            AddRow(table, "Warranty_state", Warranty.Warranty_state.DisplayText());
            AddRow(table, "Add_date", Warranty.Add_date.ToString("yyyy/MM/dd HH:mm:ss"));
            AddRow(table, "UpdateDate", Warranty.UpdateDate.ToString("yyyy/MM/dd HH:mm:ss"));
            AddRow(table, "User_id", Warranty.User_id);
            AddRow(table, "Company_name", Warranty.Company_name);
            AddRow(table, "Customer_no", Warranty.Customer_no);
            AddRow(table, "Zip_code", Warranty.Zip_code);
            AddRow(table, "Address1", Warranty.Address1);
            AddRow(table, "Address2", Warranty.Address2);
            AddRow(table, "Contact_person", Warranty.Contact_person);
            AddRow(table, "Telefon", Warranty.Telefon);
            AddRow(table, "Ebike_manufacturer", Warranty.Ebike_manufacturer);
            AddRow(table, "Ebike_modelname", Warranty.Ebike_modelname);
            AddRow(table, "Production_year", Warranty.Production_year);
            AddRow(table, "Purchase_date", Warranty.Purchase_date);
            AddRow(table, "Defective_component", Warranty.Defective_component);
            AddRow(table, "Serial_number", Warranty.Serial_number);
            AddRow(table, "DCASSerial_number", Warranty.DCASSerial_number);
            AddRow(table, "Description_error", Warranty.Description_error);
            AddRow(table, "Warranty_memo", Warranty.Warranty_memo);
            if (Warranty.IsDUDefective)
            {
                AddRow(table, "LightConnected", Warranty.LightConnected(lang));
                AddRow(table, "NumberOfRearTeeth", Warranty.NumberOfRearTeeth);
                AddRow(table, "RearTeethPattern", Warranty.RearTeethPattern);
                AddRow(table, "NumberOfFrontTeeth", Warranty.NumberOfFrontTeeth);
                AddRow(table, "NumberOfGear", Warranty.NumberOfGear);
                AddRow(table, "GearShift", Warranty.GearShift(lang));
                AddRow(table, "Method", Warranty.Method(lang));
                AddRow(table, "InstallationAngle", Warranty.InstallationAngle);
                AddRow(table, "Destination", Warranty.Destination(lang));
                AddRow(table, "LightingTime", Warranty.LightingTime);
            }
            for (int i = 0; i < Warranty.SwitchDatas.Count; i++)
            {
                foreach (string key in Warranty.SwitchDatas[i].Keys)
                {
                    table.Rows.Add(string.Format(GetLocalText("SwitchItem"), i + 1, GetLocalText(key) ?? key), Warranty.GetToString(i, key));
                }
            }

            // もう一つ前のチェック状況
            ServiceSupportCommon.Call(() =>
            {
                GetPresetResponse response = ServiceSupportFactory.Create<IWarranty>().GetPreset(Warranty.Serial_number);
                if (response.result.Success && response.data.Length > 0)
                {
                    GetPresetResponse.Data preset = response.data[0];
                    AddRow(table, "tyre_circumference", preset.tyre_circumference);
                    AddRow(table, "installation_angle", preset.installation_angle);
                    AddRow(table, "number_front_gear_teeth", preset.number_front_gear_teeth);
                    AddRow(table, "gear_shift", preset.gear_shift);
                    AddRow(table, "rear_num", preset.rear_num);
                    AddRow(table, "light_connection", preset.light_connection);
                    AddRow(table, "auto_mode", preset.auto_mode);
                    AddRow(table, "auto_setting", preset.auto_setting);
                    AddRow(table, "start_mode", preset.start_mode);
                    AddRow(table, "walk_power", preset.walk_power);
                    AddRow(table, "assist_pattern", preset.assist_pattern);
                }
            });
            return table;
        }

        /// <summary>
        /// 表に1行追加する(項目名はテキストテーブルのキー)。
        /// </summary>
        private void AddRow(DataTable table, string key, string value)
        {
            table.Rows.Add(GetLocalText(key), value);
        }

        /// <summary>
        /// 更新ボタン: the status and memo; after the update the search shows the warranty again.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            UpdateWarrantyResponse response = null;
            if (!ServiceSupportCommon.Call(() => response = ServiceSupportFactory.Create<IWarranty>().UpdateWarranty(Warranty, WarrantyStatusExtension.From(cmbStatus.Text), txtMemo.Text)))
            {
                MessageDialog.ShowWarning(GetCommonText("ApiNetworkError"));
                return;
            }

            if (response.result.Success)
            {
                WizardControl.Back();
            }
            else if (response.result.AccessKeyAuthenticationError)
            {
                //アクセスキー認証エラー
                MessageDialog.ShowAccessKeyAuthenticationError();
                ServiceSupportUser.Current.Logout();
            }
            else if (response.result.code == ServiceSupportResult.Code.ExclusiveError)
            {
                //他で更新済み
                MessageDialog.ShowWarning(GetLocalText("ExclusiveError"));
            }
            else
            {
                MessageDialog.ShowWarning(GetCommonText("ApiError"));
            }
        }

        /// <summary>
        /// レポートボタン。保証情報の表をレポートにしてPDFファイルに出力する。
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            string fileName;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = GetCommonText("FileDiv_PDF") + "|*.pdf";
                dialog.FileName = "Warranty_" + Warranty.Report_no + ".pdf";
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                fileName = dialog.FileName;
            }
            using (WarrantyReport report = new WarrantyReport())
            {
                report.SetDataSource(warrantyTable);
                report.ExportToDisk(ExportFormatType.PortableDocFormat, fileName);
            }
            Log.OperationLog(string.Format("The warranty report was exported: \"{0}\"", fileName));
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
            this.lvwWarranty = new ListView();
            this.lblStatus = new Label();
            this.cmbStatus = new ComboBox();
            this.lblMemo = new Label();
            this.txtMemo = new TextBox();
            this.btnUpdate = new LogButton();
            this.btnReport = new LogButton();
            this.SuspendLayout();
            // 
            // lvwWarranty
            // 
            this.lvwWarranty.FullRowSelect = true;
            this.lvwWarranty.Location = new Point(10, 5);
            this.lvwWarranty.Name = "lvwWarranty";
            this.lvwWarranty.Size = new Size(331, 180);
            this.lvwWarranty.View = View.Details;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(10, 195);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(90, 15);
            // 
            // cmbStatus
            // 
            this.cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStatus.Location = new Point(110, 192);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new Size(231, 20);
            // 
            // lblMemo
            // 
            this.lblMemo.Location = new Point(10, 221);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new Size(90, 15);
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new Point(110, 218);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new Size(231, 45);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new Point(10, 272);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnUpdate.Size = new Size(160, 30);
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new Point(181, 272);
            this.btnReport.Name = "btnReport";
            this.btnReport.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnReport.Size = new Size(160, 30);
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new EventHandler(this.btnReport_Click);
            // 
            // WarrantyDetailPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lvwWarranty);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.cmbStatus);
            this.Controls.Add(this.lblMemo);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnReport);
            this.Name = "WarrantyDetailPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
        }
    }
}
