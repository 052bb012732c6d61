using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// ドライブユニットの設定: アシストモード(アシストパターンと、BOOST/TRAIL/ECOのアシスト比率・最大トルク)
    /// </summary>
    public class DuSettingHelper : UnitSettingHelper
    {
        public static class SettingNames
        {
            public const string AssistMode = "AssistMode";
        }

        /// <summary>BOOST/TRAIL/ECOのアシストモード番号</summary>
        private const byte BoostMode = 3, TrailMode = 2, EcoMode = 1;

        public DuSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// アシストモードを設定できるユニット(DU-E8000)だけ、アシストモードの項目を持つ。
        /// 項目の値はDuAssistModeSettingDataで、ボタンでアシストモードダイアログを開いて変える。
        /// </summary>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            var items = new List<SettingItem>();
            if (!DUSettingDefine.IsSupportedVersionToAssistMode(GetVersion(), this.UnitSpec.ModelNo))
            {
                return items;
            }

            items.Add(new ButtonSettingItem
            {
                Name = SettingNames.AssistMode,
                DisplayName = TextTableManager.GetCommonText("RidingCharacteristic"),
                SettingValue = new DuAssistModeSettingData(this.UnitSpec),
                ClickHandler = item =>
                {
                    using (var dlg = new DuAssistModeDialog())
                    {
                        dlg.Spec = this.UnitSpec;
                        dlg.Version = GetVersion();
                        dlg.SettingValues = (DuAssistModeSettingData)item.SettingValue;
                        dlg.FromCustomizePanel = true;
                        dlg.ShowDialog(MainFormManager.MainForm);
                    }
                },
                DisplayTextFunc = item => DUSettingDefine.GetStringAssistPattern(((DuAssistModeSettingData)item.SettingValue).AssistPattern, this.UnitSpec.ModelNo),
            });
            return items;
        }

        /// <summary>
        /// アシストパターンと3つのアシストモードの出力を書き込む。
        /// </summary>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            var setting = uwd.Settings.FirstOrDefault(s => s.Name == SettingNames.AssistMode);
            if (setting == null)
            {
                return true;
            }
            var data = (DuAssistModeSettingData)setting.SettingValue;
            var slotNo = uwd.TargetUnit.SlotNo;
            try
            {
                if (!DUSettingDefine.GetSelectableValuesAssistPattern(this.UnitSpec.ModelNo, uwd.TargetUnit.Version, 255).Contains(data.AssistPattern))
                {
                    Log.ApplicationLog(string.Format("{0}: assist pattern {1} is not selectable", this.UnitSpec.ModelNo, data.AssistPattern));
                    return false;
                }
                return DUUnitDataLink.SetAssistPattern(slotNo, data.AssistPattern)
                    && DUUnitDataLink.SetAssitModeOutput(slotNo, BoostMode, data.boost.AssistRatio, data.boost.MaxTorque, data.boost.AssistPowerLimit)
                    && DUUnitDataLink.SetAssitModeOutput(slotNo, TrailMode, data.trail.AssistRatio, data.trail.MaxTorque, data.trail.AssistPowerLimit)
                    && DUUnitDataLink.SetAssitModeOutput(slotNo, EcoMode, data.eco.AssistRatio, data.eco.MaxTorque, data.eco.AssistPowerLimit);
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }

        /// <summary>
        /// 接続中のユニットはそのバージョン、未接続(プリセット)は既定のバージョン
        /// </summary>
        private FirmwareVersion GetVersion()
        {
            var unit = UnitManager.Get(this.UnitSpec.ModelNo);
            return unit != null ? unit.Version : DefalutFirmwareVersion.GetDefalutFirmwareVersion(this.UnitSpec);
        }
    }
}
