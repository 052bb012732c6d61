using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Torvofen.EtubeProject.WizardView.LicenseAgreement;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットの読み込み・書き込みの前に、新しいファームウェアのあるユニットの更新を確認する画面。
    /// 「はい」で更新画面へ進み、「いいえ」でひとつ前の画面に戻ってプリセットを続ける。
    /// 選んだ結果はSelectResultで知らせる。機能しきい値の対象(FunctionThresholdFlag)のときは、
    /// 追加のソフトウェア使用許諾に同意するまで更新できない。
    /// </summary>
    public class FirmwareUpdateConfirmPanel : WizardContentPanel
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private LogButton btnYes;
        private LogButton btnNo;
        private Label lblView_01;
        private LinkLabel lnkView_01;
        private Label lblView_02;
        private LinkLabel lnkView_02;

        /// <summary>
        /// ファームウェア更新確認パネルからの処理結果通知です。
        /// </summary>
        public event EventHandler<FirmwareUpdateConfirmResult> SelectResult;

        /// <summary>
        /// 書込モードかどうか
        /// </summary>
        public bool IsWriteMode { get; set; }

        /// <summary>
        /// ファームウェア更新を確認するユニット
        /// </summary>
        public IEnumerable<Unit> ConnectedFirmwareUpdateConfirmUnits { get; set; }

        /// <summary>
        /// 機能しきい値の対象か(追加のソフトウェア使用許諾への同意が必要)
        /// </summary>
        public bool FunctionThresholdFlag { get; set; }

        public string SetContentTitle
        {
            set { ContentTitle = value; }
        }

        public FirmwareUpdateConfirmPanel()
        {
            InitializeComponent();
            RightButtonVisible = false;
            LeftButtonVisible = false;
            btnYes.Text = GetCommonText("YesStr");
            btnNo.Text = GetCommonText("NoStr");
        }

        private void DoLoad(object sender, EventArgs e)
        {
            // The model number of every unit to update follows the question, one per line.
            lblMessage.Text = GetLocalText(IsWriteMode ? "Msg1" : "Msg2") + Environment.NewLine;
            foreach (var unit in ConnectedFirmwareUpdateConfirmUnits)
            {
                lblMessage.Text += Environment.NewLine + "  " + unit.UnitSpec.ModelNo;
            }

            if (FunctionThresholdFlag)
            {
                btnYes.Visible = false;
                btnNo.Visible = false;
                RightButtonVisible = true;
                SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
                SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));
                lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("Update"));
                lblView_01.Visible = true;
                lnkView_01.Text = GetText("Torvofen.EtubeProject.Service.ManualService", "url");
                lnkView_01.Visible = true;
                lblView_02.Text = string.Format(GetCommonText("LessThanRead"), GetCommonText("AddSoftwareUseConsent"));
                lblView_02.Visible = true;
                lnkView_02.Text = GetCommonText("AddSoftwareUseConsent");
                lnkView_02.Visible = true;
                // 使用許諾に同意するまで「更新」は押せない
                RightButtonEnable = false;
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            YesProcess();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            ApplicationSettingsPresetBorder.PresetConfirmUpdateSelect = PresetConfirmUpdateSelectState.No;
            // プリセットの画面に戻ってから、更新しないことを知らせる(プリセットの処理が続く)
            WizardControl.Back();
            OnSelectResult(FirmwareUpdateConfirmStatus.No);
        }

        public override void RightButtonClickedHandler()
        {
            YesProcess();
        }

        public override void CenterButtonClickedHandler()
        {
            OnSelectResult(FirmwareUpdateConfirmStatus.Cancel);
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
            WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
        }

        private void linkView_01_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(GetText("Torvofen.EtubeProject.Service.ManualService", "url"));
        }

        private void linkView_02_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var dialog = new LicenseAgreementDialog())
            {
                dialog.ShowDialog();
                bool flag = (dialog.DialogResult == DialogResult.OK);
                if (!flag)
                {
                    RightButtonEnable = false;
                    return;
                }
                CheckFunctionThreshold.UpdateAgreementOnDisplay = flag && CheckFunctionThreshold.UpdateAgreementOnDisplay == null;
                RightButtonEnable = true;
            }
        }

        private void YesProcess()
        {
            ApplicationSettingsPresetBorder.PresetConfirmUpdateSelect = PresetConfirmUpdateSelectState.Yes;

            // 起動順で、FWアップデート順を算出する。
            var list = new List<FirmwareWorkingData>();
            foreach (var unit in ConnectedFirmwareUpdateConfirmUnits.OrderBy(u => u.UnitSpec.Firmware.Order))
            {
                unit.Status = UnitStatus.Prepare;
                list.Add(new FirmwareWorkingData
                {
                    Unit = unit,
                    UpdateFileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype)
                });
            }
            OnSelectResult(FirmwareUpdateConfirmStatus.Yes);

            var panel = new UpdatePanel();
            panel.UpdateList = list;
            WizardControl.Next(panel);
        }

        private void OnSelectResult(FirmwareUpdateConfirmStatus status)
        {
            if (SelectResult != null)
            {
                SelectResult(this, new FirmwareUpdateConfirmResult { Status = status });
            }
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.btnYes = new LogButton();
            this.btnNo = new LogButton();
            this.lblView_01 = new Label();
            this.lnkView_01 = new LinkLabel();
            this.lblView_02 = new Label();
            this.lnkView_02 = new LinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnYes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnNo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblView_01, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_01, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblView_02, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_02, 0, 5);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            foreach (Control control in new Control[] { this.lblMessage, this.lblView_01, this.lnkView_01, this.lblView_02, this.lnkView_02 })
            {
                control.AutoSize = true;
                control.Margin = new Padding(5);
                control.MaximumSize = new Size(331, 0);
                control.Visible = control == this.lblMessage;
                this.tableLayoutPanel1.SetColumnSpan(control, 2);
            }
            this.lblMessage.Name = "lblMessage";
            this.lblView_01.Name = "lblView_01";
            this.lnkView_01.Name = "lnkView_01";
            this.lnkView_01.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkView_01_LinkClicked);
            this.lblView_02.Name = "lblView_02";
            this.lnkView_02.Name = "lnkView_02";
            this.lnkView_02.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkView_02_LinkClicked);
            //
            // btnYes, btnNo
            //
            this.btnYes.MinimumSize = new Size(85, 30);
            this.btnYes.Name = "btnYes";
            this.btnYes.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            this.btnNo.MinimumSize = new Size(85, 30);
            this.btnNo.Name = "btnNo";
            this.btnNo.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            //
            // FirmwareUpdateConfirmPanel
            //
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FirmwareUpdateConfirmPanel";
            this.Size = new Size(351, 310);
            this.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
