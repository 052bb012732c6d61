/*
 * Asks whether to update outdated firmware on the connected units, then moves the wizard on to an
 * update, a cancellation message or a PC-mode prompt. The constructor hides the standard wizard
 * buttons and shows Yes/No instead. On load, when FunctionThresholdFlag is set, Yes/No give way to
 * the wizard's Stop and Update buttons plus two links, and Update stays disabled until the consent
 * dialog returns OK. Callers must set ConnectedPresetOldFWUnits before any choice is made, since
 * both the Yes and No paths enumerate it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using System.Diagnostics;
using Torvofen.EtubeProject.CommonSequences;
using Torvofen.EtubeProject.WizardView.UnusualSequences;
using Torvofen.EtubeProject.WizardView.LicenseAgreement;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    public partial class FirmwareUpdatePanel : WizardContentPanel
    {
        /// <summary>
        /// Chooses which pair of local messages NgProcess shows when the user declines.
        /// </summary>
        public bool IsWriteMode
        {
            get;
            set;
        }

        /// <summary>
        /// Enumerated by both OkProcess and NgProcess, so a null value makes either path throw.
        /// </summary>
        public IEnumerable<Unit> ConnectedPresetOldFWUnits
        {
            get;
            set;
        }

        public bool FunctionThresholdFlag { get; set; }

        public FirmwareUpdatePanel()
        {
            InitializeComponent();
            
            RightButtonVisible = false;
            LeftButtonVisible = false;
            btnYes.Text = GetCommonText("YesStr");
            btnNG.Text = GetCommonText("NoStr");
        }

        private void DoLoad(object sender, EventArgs e)
        {
            // Without the flag, the designer layout with the Yes/No buttons stays as it is.
            if (FunctionThresholdFlag)
            {
                btnYes.Visible = false;
                btnNG.Visible = false;
                RightButtonVisible = true;
                LeftButtonVisible = false;
                SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
                SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));
                lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("Update"));
                lblView_01.Visible = true;
                lblView_02.Text = string.Format(GetCommonText("LessThanRead"), GetCommonText("AddSoftwareUseConsent"));
                lblView_02.Visible = true;
                lnkView_01.Text = GetText("Torvofen.EtubeProject.Service.ManualService", "url");
                lnkView_01.Visible = true;
                lnkView_02.Text = GetCommonText("AddSoftwareUseConsent");
                lnkView_02.Visible = true;
                // Enabled only by an OK result from the consent dialog opened through lnkView_02.
                RightButtonEnable = false;
            }
        }

        /// <summary>
        /// Write-only pass-through to ContentTitle, which NgProcess copies into the message panel
        /// it creates.
        /// </summary>
        public string SetContentTitle
        {
            set
            {
                ContentTitle = value;
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            OkProcess();
        }

        private void btnNG_Click(object sender, EventArgs e)
        {
            NgProcess();
        }

        public override void CenterButtonClickedHandler()
        {
            // Reconnects to the unit manager before returning to the preset menu.
            MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
            WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
        }

        public override void RightButtonClickedHandler()
        {
            OkProcess();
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

                // Any result other than OK, including closing the dialog, disables Update again,
                // even after an earlier acceptance.
                var funcEnabled = dialog.DialogResult == DialogResult.OK;
                if (!funcEnabled)
                {
                    RightButtonEnable = false;
                    return;
                }

                // funcEnabled is already true here, so the flag becomes false when it holds a
                // value and true when it is null.
                CheckFunctionThreshold.UpdateAgreementOnDisplay = funcEnabled && CheckFunctionThreshold.UpdateAgreementOnDisplay != null ? false : true;
                RightButtonEnable = true;
            }
        }

        private void NgProcess()
        {
            string Message = string.Empty;

            if (IsWriteMode)
            {
                // 書込み
                Message = GetLocalText("Msg1") + System.Environment.NewLine +
                          GetLocalText("Msg2");
            }
            else
            {
                // 読込み
                Message = GetLocalText("Msg3") + System.Environment.NewLine +
                          GetLocalText("Msg4");
            }

            MessagePanel panel = new MessagePanel();
            panel.ContentTitle = ContentTitle;
            panel.Message = Message;

            // Adds a blank line and then one indented line per unit, so two units give the
            // message, an empty line, then two model-number lines.
            panel.Message += System.Environment.NewLine;
            foreach (var unit in ConnectedPresetOldFWUnits)
            {
                panel.Message += System.Environment.NewLine + "  " + unit.UnitSpec.ModelNo;
            }

            panel.LeftButtonVisible = false;
            panel.RightButtonVisible = false;
            panel.SetCenterButtonClickedHandler(() =>
            {
                WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
            });

            // バッテリーが配下に存在するが、通信不能な場合は、PCモードへ変更を促し、
            // 終了させる。
            if (!UnitManager.ClearConnectedUnitList())
            {
                // When clearing the list fails and a battery is present, the PC-mode panel
                // replaces the message panel, which is then never shown.
                if (UnitManager.IsBatteryExists)
                {
                    WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
                    return;
                }
            }

            WizardControl.Next(panel);
        }

        private void OkProcess()
        {
            List<FirmwareWorkingData> list = new List<FirmwareWorkingData>();
            // 起動順で、FWアップデート順を算出する。
            var orderdUnits = ConnectedPresetOldFWUnits.OrderBy(u => u.UnitSpec.Firmware.Order);
            foreach (var unit in orderdUnits)
            {
                // Each unit is marked NOTCOMPATIBLE before it is handed on to the update step.
                unit.Status = UnitStatus.NOTCOMPATIBLE;
                FirmwareWorkingData data = new FirmwareWorkingData
                {
                    Unit = unit,
                    UpdateFileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype)
                };
                list.Add(data);
            }

            // UpdatePanel receives the work items in the sorted order built above.
            var panel = new UpdatePanel();
            panel.UpdateList = list;
            WizardControl.Next(panel);
        }
    }
}
