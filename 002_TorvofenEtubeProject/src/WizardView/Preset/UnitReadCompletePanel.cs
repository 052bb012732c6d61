using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.InitialSetting;
using Torvofen.EtubeProject.WizardView.SwitchCustomize;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// 読み込んだ(またはファイルから開いた)プリセットの設定値とコメントを示す。コメントを付けて
    /// ファイルに保存する、設定画面で変更する、書き込みモードならユニットに書き込む。
    /// </summary>
    public partial class UnitReadCompletePanel : WizardContentPanel
    {
        public UnitReadCompletePanel()
        {
            InitializeComponent();

            this.LeftButtonVisible = false;
        }

        /// <summary>
        /// 書き込みモード(ファイルから開いたプリセットをユニットに書き込む)か
        /// </summary>
        public bool IsWriteMode { get; set; }

        internal override void OnStart()
        {
            base.OnStart();

            WorkingData.PresetData = WorkingData.OriginalPresetData.Clone();
            this.ContentTitle = GetLocalText(this.IsWriteMode ? "TitleWrite" : "TitleRead");
            // 新しく作成した設定(ユニットの選択から来た)は、読み込んだのではなく作成したと示す
            this.lblMessage.Text = GetLocalText(this.IsWriteMode ? "Msg2" : this.WizardControl.Contains(typeof(UnitSelectionPanel).FullName) ? "Msg4" : "Msg1");
            this.txtComment.Text = WorkingData.PresetData.Comment;
            this.btnAssistMode.Visible = this.GetAssistModeSettings() != null;
            this.RightButtonVisible = this.IsWriteMode;
            this.SetRightButtonText(GetLocalText("Write"), GetLocalEnglishText("Write"));
            this.ShowSettings();
        }

        internal override void OnRestart(WizardContentInfo info)
        {
            base.OnRestart(info);
            this.ShowSettings();
        }

        /// <summary>
        /// ユニットごとの設定値を一覧に示す。
        /// </summary>
        private void ShowSettings()
        {
            this.txtSettings.Lines = WorkingData.PresetData.UnitSettings
                .SelectMany(unit => new[] { unit.Key.ModelNo }.Concat(unit.Value.Select(v => "  " + v.Name + " = " + v.Value)))
                .ToArray();
        }

        /// <summary>
        /// 書き込む前の確認へ進む。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            WorkingData.PresetData.Comment = this.txtComment.Text;
            this.WizardControl.Next(new UnitWriteCheckPanel());
        }

        /// <summary>
        /// プリセットメニューに戻る。
        /// </summary>
        public override void CenterButtonClickedHandler()
        {
            this.WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = string.Format(GetCommonText("PresetFileFilter"), PresetCommons.FileExtension);
                dialog.InitialDirectory = PresetCommons.PresetFolderPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.SavePresetFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// コメントを付けてプリセットファイルに保存する。
        /// </summary>
        internal void SavePresetFile(string path)
        {
            WorkingData.PresetData.Comment = this.txtComment.Text;
            PresetCommons.SavePresetFile(path, WorkingData.PresetData);
            MessageDialog.ShowInformation(GetLocalText("Msg3"));
        }

        /// <summary>
        /// 設定画面で設定値を変更する。サスペンションスイッチがあれば、先にスイッチの位置を尋ねる。
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            WorkingData.PresetData.Comment = this.txtComment.Text;
            if (WorkingData.PresetData.UnitSettings.Keys.Any(s => s.Category == UnitCategory.SUSSW))
            {
                this.WizardControl.Next(new SwitchPositionInquiryPanel(false, null, this.IsWriteMode, this.IsWriteMode, this.txtComment.Text));
                return;
            }
            this.WizardControl.Next(new SettingCustomizePanel
            {
                WorkingDataSet = WorkingData.PresetData.UnitSettings.Keys
                    .Select(s => new UnitWorkingData { SelectedUnitSpec = s, TargetUnitSpec = s })
                    .ToList(),
                IsSavedPresetFile = this.IsWriteMode,
            });
        }

        /// <summary>
        /// ドライブユニットのライド特性とアシストモードを、アシストモードのダイアログで変更する。
        /// </summary>
        private void btnAssistMode_Click(object sender, EventArgs e)
        {
            var du = this.GetAssistModeSettings().Value;
            var data = DuSettingHelper.ReadAssistMode(du.Key, du.Value);

            // ダイアログの選択肢はドライブユニットのバージョンで決まる。接続していなければ、ライド特性を持つ最初のバージョン
            var connectedDu = UnitManager.AllConnectingUnitList.Concat(UnitManager.PresetConnectingUnitList ?? Enumerable.Empty<Unit>())
                .FirstOrDefault(u => u.UnitSpec == du.Key && u.Version != null);
            using (var dialog = new DuAssistModeDialog(data.AssistPattern)
            {
                Spec = du.Key,
                Version = connectedDu != null ? connectedDu.Version : CompatibilityConfig.RequiredFirmwareVersion_DUE8000_AssistPattern,
                SettingValues = data,
                FromCustomizePanel = true,
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK || !dialog.isEdited)
                {
                    return;
                }
            }
            DuSettingHelper.WriteAssistMode(data, WorkingData.PresetData, du.Key);
            this.ShowSettings();
        }

        /// <summary>
        /// ライド特性とアシストモードの設定値を持つドライブユニットの設定値。無ければnull。
        /// </summary>
        private KeyValuePair<UnitSpec, IEnumerable<SettingValue>>? GetAssistModeSettings()
        {
            foreach (var unit in WorkingData.PresetData.UnitSettings.Where(s => s.Key.Category == UnitCategory.DU))
            {
                if (DuSettingHelper.ReadAssistMode(unit.Key, unit.Value) != null)
                {
                    return unit;
                }
            }
            return null;
        }
    }
}
