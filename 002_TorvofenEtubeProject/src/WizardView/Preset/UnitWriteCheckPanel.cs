using System;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットを書き込む前に、接続しているユニットとプリセットのユニット、アプリケーションと
    /// ファームウェアのバージョン、しきい値を確かめ、ワーカーでユニットに書き込む。
    /// バージョン確認の画面から戻ると、もう一度確かめる。
    /// </summary>
    public partial class UnitWriteCheckPanel : WizardContentPanel
    {
        private Worker writeWorker;

        /// <summary>
        /// 書き込むユニット
        /// </summary>
        private Unit[] writeUnits;

        public UnitWriteCheckPanel()
        {
            InitializeComponent();

            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.ContentTitle = GetLocalText("Msg1");
        }

        internal override void OnStart()
        {
            base.OnStart();
            this.CheckAndWrite();
        }

        internal override void OnRestart(WizardContentInfo info)
        {
            base.OnRestart(info);
            this.CheckAndWrite();
        }

        private void CheckAndWrite()
        {
            UnitReadWriteCommons.CheckSetCommon(this.WizardControl, this.ContentTitle);
            // 読み込みの後はユニット一覧が消去されているので、接続しているユニットを認識し直してから比べる
            UnitManager.UpdateConnectedUnitList(true);
            var presetUnits = WorkingData.PresetData.UnitSettings.Keys;
            var connectedPresetUnits = UnitManager.ConnectedUnitList.Where(u => null != u.UnitSpec.Preset).ToArray();
            if (!CommonSequences.CheckDuBatteryOn.CheckDuConnectedBatteryOn(connectedPresetUnits, this.WizardControl, this.ContentTitle, true)
                || UnitReadWriteCommons.CheckSingleUnit()
                || UnitReadWriteCommons.CheckOverUnit()
                || UnitReadWriteCommons.IsEbikeCharging(0)
                || UnitReadWriteCommons.CheckUnknownUnit("Msg4") == true)
            {
                return;
            }

            // プリセットのユニットがすべて、ひとつずつ接続されていなければ書き込まない
            var notConnected = presetUnits.Where(s => !connectedPresetUnits.Any(u => u.UnitSpec == s)).Select(s => s.ModelNo).ToList();
            if (notConnected.Any())
            {
                UnitReadWriteCommons.MoveMessagePanel(string.Format(GetLocalText("Msg3"), Unit.GetJoinedModelNo(notConnected)));
                return;
            }
            this.writeUnits = connectedPresetUnits.Where(u => presetUnits.Contains(u.UnitSpec)).ToArray();
            if (this.writeUnits.GroupBy(u => u.UnitSpec).Any(g => 1 < g.Count()))
            {
                UnitReadWriteCommons.MoveMessagePanel(GetLocalText("Msg5"));
                return;
            }

            var compatibilityErrorUnits = UnitReadWriteCommons.CheckCompatibilityErrorUnits();
            if (compatibilityErrorUnits.Any())
            {
                UnitReadWriteCommons.CheckCompatibilityNextPanel(compatibilityErrorUnits);
                return;
            }

            // アプリケーションより新しいファームウェアのユニットは、アプリケーションの更新を確かめる
            var appVer = new Version(ApplicationCommons.ApplicationVersion);
            if (this.writeUnits.Any(u => u.IsFutureFirmwareUnit || appVer < u.RequiredAppVersion))
            {
                var verPanel = new VersionCheckInfoPanel();
                verPanel.ContentTitle = this.ContentTitle;
                this.WizardControl.Next(verPanel);
                return;
            }

            // しきい値に満たないユニットは、ファームウェアの更新へ進む
            CheckUpdateSettings.Instance.SelectResult += this.panel_SelectResult;
            CheckUpdateSettings.Instance.IsWriteMode = true;
            bool isNeedWrite = CheckUpdateSettings.Instance.Check(this.writeUnits, this.WizardControl, this.ContentTitle);
            CheckUpdateSettings.Instance = null;
            if (isNeedWrite)
            {
                this.StartWrite();
            }
        }

        private void panel_SelectResult(object sender, FirmwareUpdateConfirmResult e)
        {
            // ファームウェアを更新しないなら、そのまま書き込む
            if (e.Status == FirmwareUpdateConfirmStatus.No)
            {
                this.StartWrite();
            }
        }

        private void StartWrite()
        {
            this.lblCaption.Text = GetLocalText("Msg2");
            this.writeWorker = new Worker(this, this.writeWorker_DoWork);
            this.writeWorker.Completed += this.writeWorker_Completed;
            this.writeWorker.Start();
        }

        private void writeWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // 最初に失敗したユニットで止める
            e.Result = this.writeUnits.All(u => PresetCommons.Helpers[u.UnitSpec].WriteSettingValues(u, WorkingData.PresetData.UnitSettings[u.UnitSpec]));
        }

        private void writeWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool isSucceed = (bool)e.Result;
            UnitReadWriteCommons.MoveMessagePanel(GetLocalText(isSucceed ? "Msg6" : "Msg7"), !isSucceed);
        }
    }
}
