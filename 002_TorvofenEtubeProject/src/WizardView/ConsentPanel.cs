/*
 * A wizard page that asks the user to accept an added software license before a firmware
 * restoration or update starts. The caller sets TransitionFrom to one of the EnteredFrom values,
 * and also the data properties that value needs, before the panel loads. DoLoad picks the title
 * and texts from that value and keeps the right button disabled. Only an OK from the license
 * dialog enables it. RightButtonClickedHandler switches on the same value to build the next panel:
 * UpdatePanel for 0, 3 and 4, WritePanel for 1 and 2. It hands on the stored data. The center
 * button disconnects and returns to the home screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.CommonSequences;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using System.Text;
using Torvofen.EtubeProject.WizardView.LicenseAgreement;
using System.Diagnostics;
using System.Linq;
using Commons;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// The left button is hidden, so the user can only stop or agree and go on.
    /// </summary>
    public class ConsentPanel : WizardContentPanel
    {
        /// <summary>
        /// 遷移元のパネル(TransitionFromに設定する値)
        /// </summary>
        public static class EnteredFrom
        {
            /// <summary>
            /// Both switches in this class test these numbers as literals, so a changed value must
            /// be changed in DoLoad and RightButtonClickedHandler too.
            /// </summary>
            public const int WelcomePanel = 0;
            public const int ManualConnectionPanel = 1;
            public const int DiagnosisPanel = 2;
            public const int MasterUpdateMessagePanel = 3;
            public const int CompatibilityUpdateWarningPanel = 4;
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblView_01;
        private System.Windows.Forms.LinkLabel lnkView_01;
        private System.Windows.Forms.Label lblView_02;
        private System.Windows.Forms.LinkLabel lnkView_02;
        private System.Windows.Forms.Label lblView_03;
        private IContainer components = null;

        // ファームウェア更新対象のその他のユニットを管理するリスト
        public IEnumerable<FirmwareWorkingData> UpdateList = null;
        public bool IsBootPatchUpdate { get; set; } = false;

        // ファームウェア更新対象のユニットのリスト
        List<Unit> firmwareUpdateUnitList = new List<Unit>();

        // ファームウェア更新対象のユニット名を記録するための文字列
        private StringBuilder updateUnitName = new StringBuilder();
        /// <summary>
        /// Used only when TransitionFrom is 0, as the first placeholder of the message;
        /// string.Format takes the builder's ToString text.
        /// </summary>
        public StringBuilder UpdateUnitName
        {
            get { return updateUnitName; }
            set { updateUnitName = value; }
        }

        // 遷移元のパネルの種類
        private int transitionFrom = -1;
        /// <summary>
        /// The default -1 matches no case. The panel then keeps its resource texts, and the right
        /// button does nothing even after the license is accepted.
        /// </summary>
        public int TransitionFrom
        {
            get { return transitionFrom; }
            set { transitionFrom = value; }
        }

        // 復元対象のデバイス
        private FirmwareWorkingData restorationUnit = null;
        /// <summary>
        /// Must be set when TransitionFrom is 1: both DoLoad and the right button read its Unit,
        /// and a null value throws NullReferenceException.
        /// </summary>
        public FirmwareWorkingData RestorationUnit
        {
            get { return restorationUnit; }
            set { restorationUnit = value; }
        }

        // ファームウェアの最新ファイルセット
        private UpdateFirmwareFileSet newestFwFileSet = null;
        /// <summary>
        /// Read only for TransitionFrom 1, where it becomes the file set of the new write data.
        /// </summary>
        public UpdateFirmwareFileSet NewestFwFileSet
        {
            get { return newestFwFileSet; }
            set { newestFwFileSet = value; }
        }

        // ファームウェア復元対象のデバイス
        private FirmwareBrokenUnit fwBrokenUnit = null;
        /// <summary>
        /// Must be set when TransitionFrom is 2: DoLoad shows its Name and the WritePanel receives
        /// it unchanged.
        /// </summary>
        public FirmwareBrokenUnit FwBrokenUnit
        {
            get { return fwBrokenUnit; }
            set { fwBrokenUnit = value; }
        }

        // Boot書き込みの作業用データ
        public FirmwareWriting.BootPatchWorkingData BootPatchWorkingData { get; set; }

        // Firmware書き込みの作業用データ
        public FirmwareWorkingData WriteWorkingData { get; set; }

        public ConsentPanel()
        {
            InitializeComponent();

            this.LeftButtonVisible = false;
        }

        /// <summary>
        /// 読込時に呼ばれるイベントハンドラ
        /// </summary>
        void DoLoad(object sender, EventArgs e)
        {
            // Default title; cases 3 and 4 below replace it.
            this.ContentTitle = GetCommonText("Firmware restoration");

            SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
            SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));

            // 遷移元のパネルによって場合分け
            switch (transitionFrom)
            {
                case 0: // WelcomePanelから遷移
                    this.lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL1"), updateUnitName, GetCommonText("RestoreFirmware"));
                    // lblView_03 is the top row of the layout and holds the restoration message,
                    // so it is hidden on paths without one.
                    this.lblView_03.Visible = false;
                    break;
                case 1: // ManualConnectionPanelから遷移
                    // Three text entries are joined into one format string whose placeholder takes
                    // the unit name.
                    this.lblView_03.Text = string.Format(ApplicationCommons.CombineText(
                        TextTableManager.GetCommonText("FirmwareUpdateTerminated"),
                        TextTableManager.GetCommonText("BeginFirmwareRestoration"),
                        TextTableManager.GetCommonText("Connect _ alone to PC"))
                        , this.RestorationUnit.Unit.Name);
                    this.lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("RestoreFirmware"));
                    break;
                case 2: // DiagnosisPanelから遷移
                    this.lblView_03.Text = string.Format(ApplicationCommons.CombineText(
                        TextTableManager.GetCommonText("FirmwareUpdateTerminated"),
                        TextTableManager.GetCommonText("BeginFirmwareRestoration"),
                        TextTableManager.GetCommonText("Connect _ alone to PC"))
                        , this.FwBrokenUnit.Name);
                    this.lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("RestoreFirmware"));
                    break;
                case 3: // MasterUpdateMessagePanelから遷移
                    // Takes the first entry of UpdateList for the title, so UpdateList must be
                    // non-null and non-empty here.
                    this.ContentTitle = string.Format(GetText("Torvofen.EtubeProject.WizardView.ConnectionCheck.MasterUpdateMessagePanel", ":Title"), this.UpdateList.ToArray()[0].Unit.Name);
                    this.lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("Update"));
                    this.lblView_03.Visible = false;
                    break;
                case 4: // CompatibilityUpdateWarningPanelから遷移
                    this.ContentTitle = GetText("Torvofen.EtubeProject.WizardView.ConnectionCheck.CompatibilityUpdateWarningPanel", ":Title");
                    this.lblView_01.Text = string.Format(GetCommonText("ContentUpdateReferenceURL2"), GetCommonText("Update"));
                    this.lblView_03.Visible = false;
                    break;
            }

            lblView_02.Text = string.Format(GetCommonText("LessThanRead"), GetCommonText("AddSoftwareUseConsent"));
            // The link shows the manual URL itself; linkView_01_LinkClicked opens the same text
            // entry.
            lnkView_01.Text = GetText("Torvofen.EtubeProject.Service.ManualService", "url");
            lnkView_02.Text = GetCommonText("AddSoftwareUseConsent");

            //「使用許諾契約書に同意/同意しない」が未選択の場合は「同意する」ボタンは押下不可
            this.RightButtonEnable = false;
        }

        //追加用ライセンス表示
        private void linkView_02_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is modal, and the using block disposes it once its result has been read.
            using (LicenseAgreementDialog dialog = new LicenseAgreementDialog())
            {
                dialog.ShowDialog();
                bool flag = (dialog.DialogResult == System.Windows.Forms.DialogResult.OK);
                // Any result other than OK disables the right button again, so closing the dialog
                // later withdraws an earlier agreement.
                if (flag == false)
                {
                    RightButtonEnable = false;
                    return;
                }
                else
                {
                    CheckFunctionThreshold.UpdateAgreementOnDisplay = flag && CheckFunctionThreshold.UpdateAgreementOnDisplay == null;
                    RightButtonEnable = true;
                }
            }//dialog

        }

        // 画面下部の案内文内のマニュアルURLのリンククリックイベント
        private void linkView_01_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start given a URL string opens it with the system's default handler.
            Process.Start(GetText("Torvofen.EtubeProject.Service.ManualService", "url"));
        }

        /// <summary>
        /// センターボタンクリック操作時に呼ばれるイベントハンドラ
        /// </summary>
        public override void CenterButtonClickedHandler()
        {
            // 切断
            MainFormManager.MainForm.OnDisconnect();
            // 初期画面に戻る
            WizardControl.BackHome();
        }

        /// <summary>
        /// 右ボタンクリック操作時に呼ばれるイベントハンドラ
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            switch (transitionFrom)
            {
                // Same path as case 3 except that IsFwRapair is set, which puts UpdatePanel in
                // restoration mode.
                case 0: // UpdatePanel
                    UpdatePanel nextPanel0 = new UpdatePanel();
                    nextPanel0.UpdateList = UpdateList;
                    nextPanel0.IsFwRapair = true;
                    nextPanel0.LeftButtonVisible = false;
                    nextPanel0.CenterButtonVisible = false;
                    WizardControl.Next(nextPanel0);
                    break;
                case 1: // WritePanel
                    // Builds a fresh broken-unit record from the restoration unit's spec and
                    // version. The new write data has no Unit, the newest file set, and the result
                    // None.
                    WritePanel nextPanel1 = new WritePanel()
                    {
                        FirmwareBrokenUnit = new FirmwareBrokenUnit()
                        {
                            SelectedSpec = this.RestorationUnit.Unit.UnitSpec,
                            Version = this.RestorationUnit.Unit.Version
                        },
                        WriteWorkingData = new FirmwareWorkingData()
                        {
                            Unit = null,
                            UpdateFileSet = newestFwFileSet,
                            Result = FirmwareUpdateResult.None,
                        },
                        BootPatchWorkingData = BootPatchWorkingData,
                    };
                    WizardControl.Next(nextPanel1);
                    break;
                case 2: // WritePanel
                    // Unlike case 1, passes on the data objects the caller gave this panel without
                    // copying them.
                    WritePanel nextPanel2 = new WritePanel()
                    {
                        FirmwareBrokenUnit = this.FwBrokenUnit,
                        WriteWorkingData = this.WriteWorkingData,
                        BootPatchWorkingData = this.BootPatchWorkingData,
                    };
                    WizardControl.Next(nextPanel2);
                    break;
                case 3: // UpdatePanel
                    UpdatePanel nextPanel3 = new UpdatePanel();
                    nextPanel3.UpdateList = UpdateList;
                    nextPanel3.LeftButtonVisible = false;
                    nextPanel3.CenterButtonVisible = false;
                    WizardControl.Next(nextPanel3);
                    break;
                case 4: // UpdatePanel
                    // Before going on, sets the master unit only when none is known and a
                    // connected unsupported unit is a BMR, BTR2, Di2Adapter or DU.
                    UpdatePanel nextPanel4 = new UpdatePanel();
                    nextPanel4.UpdateList = UpdateList;
                    // マスタが不明の場合
                    if (UnitManager.Master == null && UnitManager.UnsupportedConnectingUnitList.Any(r => r.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.BTR2, UnitCategory.Di2Adapter, UnitCategory.DU)))
                    {
                        UnitManager.SetMasterUnit();
                    }
                    WizardControl.Next(nextPanel4);
                    break;
            }
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout comes from the class resources. lblView_03 sits in row 0 above the four other
        /// controls. lblView_01 is capped at 331 pixels wide with height 0, so its height is
        /// unbounded and long text wraps. The two link handlers and DoLoad are attached here, so
        /// DoLoad runs on the Load event after the caller has set the properties.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConsentPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblView_01 = new System.Windows.Forms.Label();
            this.lnkView_01 = new System.Windows.Forms.LinkLabel();
            this.lblView_02 = new System.Windows.Forms.Label();
            this.lnkView_02 = new System.Windows.Forms.LinkLabel();
            this.lblView_03 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblView_01, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_01, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblView_02, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lnkView_02, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblView_03, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // lblView_01
            //
            resources.ApplyResources(this.lblView_01, "lblView_01");
            this.lblView_01.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.lblView_01.MaximumSize = new System.Drawing.Size(331, 0);
            this.lblView_01.Name = "lblView_01";
            //
            // lnkView_01
            //
            resources.ApplyResources(this.lnkView_01, "lnkView_01");
            this.lnkView_01.Name = "lnkView_01";
            this.lnkView_01.TabStop = true;
            this.lnkView_01.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkView_01_LinkClicked);
            //
            // lblView_02
            //
            resources.ApplyResources(this.lblView_02, "lblView_02");
            this.lblView_02.Name = "lblView_02";
            //
            // lnkView_02
            //
            resources.ApplyResources(this.lnkView_02, "lnkView_02");
            this.lnkView_02.Name = "lnkView_02";
            this.lnkView_02.TabStop = true;
            this.lnkView_02.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkView_02_LinkClicked);
            //
            // lblView_03
            //
            resources.ApplyResources(this.lblView_03, "lblView_03");
            this.lblView_03.Name = "lblView_03";
            //
            // ConsentPanel
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ConsentPanel";
            this.Load += new System.EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
