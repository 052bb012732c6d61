using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// ドライブユニットの設定: ライド特性(アシストパターンと、BOOST/TRAIL/ECOのアシスト比率・最大トルク・出力上限)。
    /// 項目名と、プリセットでの設定値の名前はユニットログのキー(DULogItemKey)。
    /// </summary>
    public class DuSettingHelper : UnitSettingHelper
    {
        /// <summary>
        /// BOOST/TRAIL/ECOのアシストモード番号と、プリセットでの比率・トルク・出力上限の設定値の名前
        /// </summary>
        private static readonly EtubeTuple<byte, string[]>[] AssistModes =
        {
            EtubeTuple.Create((byte)3, new[] { DULogItemKey.AssistModeBoostRatio, DULogItemKey.AssistModeBoostTorque, DULogItemKey.AssistModeBoostPowerLimit }),
            EtubeTuple.Create((byte)2, new[] { DULogItemKey.AssistModeTrailRatio, DULogItemKey.AssistModeTrailTorque, DULogItemKey.AssistModeTrailPowerLimit }),
            EtubeTuple.Create((byte)1, new[] { DULogItemKey.AssistModeEcoRatio, DULogItemKey.AssistModeEcoTorque, DULogItemKey.AssistModeEcoPowerLimit }),
        };

        public DuSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// アシストモードを設定できるユニット(DU-E8000)だけ、ライド特性の項目を持つ。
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
                Name = DULogItemKey.RidingCharacteristic,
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
            var setting = uwd.Settings.FirstOrDefault(s => s.Name == DULogItemKey.RidingCharacteristic);
            if (setting == null)
            {
                return true;
            }
            var data = (DuAssistModeSettingData)setting.SettingValue;
            var modes = GetModes(data);
            var slotNo = uwd.TargetUnit.SlotNo;
            try
            {
                if (!DUSettingDefine.GetSelectableValuesAssistPattern(this.UnitSpec.ModelNo, uwd.TargetUnit.Version, 255).Contains(data.AssistPattern))
                {
                    Log.ApplicationLog(string.Format("{0}: assist pattern {1} is not selectable", this.UnitSpec.ModelNo, data.AssistPattern));
                    return false;
                }
                return DUUnitDataLink.SetAssistPattern(slotNo, data.AssistPattern)
                    && Enumerable.Range(0, modes.Length).All(i => DUUnitDataLink.SetAssitModeOutput(slotNo, AssistModes[i].Item1, modes[i].AssistRatio, modes[i].MaxTorque, modes[i].AssistPowerLimit));
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }

        /// <summary>
        /// プリセットのライド特性とアシストモードの設定値を、ライド特性の項目に移す。
        /// </summary>
        public override void ConvertPresetIntoInitialSetting(PresetData presetData, UnitWorkingData uwd)
        {
            var item = uwd.Settings.FirstOrDefault(s => s.Name == DULogItemKey.RidingCharacteristic);
            IEnumerable<SettingValue> values;
            if (item != null && presetData.UnitSettings.TryGetValue(uwd.TargetUnitSpec, out values))
            {
                item.SettingValue = ReadAssistMode(uwd.TargetUnitSpec, values) ?? item.SettingValue;
            }
        }

        /// <summary>
        /// ライド特性の項目を、プリセットのライド特性とアシストモードの設定値に戻す。
        /// </summary>
        public override void ConvertInitialSettingIntoPreset(UnitWorkingData uwd, PresetData presetData)
        {
            var item = uwd.Settings.FirstOrDefault(s => s.Name == DULogItemKey.RidingCharacteristic);
            if (item != null)
            {
                WriteAssistMode((DuAssistModeSettingData)item.SettingValue, presetData, uwd.TargetUnitSpec);
            }
        }

        /// <summary>
        /// プリセットの設定値(ライド特性と、アシストモードごとの比率・トルク・出力上限)から、アシストモードの設定値を作る。
        /// どれかが無ければnull。
        /// </summary>
        public static DuAssistModeSettingData ReadAssistMode(UnitSpec spec, IEnumerable<SettingValue> values)
        {
            Func<string, SettingValue> find = name => values.FirstOrDefault(v => v.Name == name);
            if (find(DULogItemKey.RidingCharacteristic) == null || AssistModes.Any(m => m.Item2.Any(name => find(name) == null)))
            {
                return null;
            }
            var data = new DuAssistModeSettingData(spec) { AssistPattern = byte.Parse(find(DULogItemKey.RidingCharacteristic).Value) };
            var modes = GetModes(data);
            for (int i = 0; i < modes.Length; i++)
            {
                var names = AssistModes[i].Item2;
                modes[i].setValue(ushort.Parse(find(names[0]).Value), ushort.Parse(find(names[1]).Value), ushort.Parse(find(names[2]).Value));
            }
            return data;
        }

        /// <summary>
        /// アシストモードの設定値を、プリセットのライド特性とアシストモードの設定値に書く。
        /// </summary>
        public static void WriteAssistMode(DuAssistModeSettingData data, PresetData presetData, UnitSpec spec)
        {
            presetData.SetValue(spec, DULogItemKey.RidingCharacteristic, data.AssistPattern.ToString());
            var modes = GetModes(data);
            for (int i = 0; i < modes.Length; i++)
            {
                var names = AssistModes[i].Item2;
                presetData.SetValue(spec, names[0], modes[i].AssistRatio.ToString());
                presetData.SetValue(spec, names[1], modes[i].MaxTorque.ToString());
                presetData.SetValue(spec, names[2], modes[i].AssistPowerLimit.ToString());
            }
        }

        /// <summary>
        /// BOOST/TRAIL/ECO(AssistModesの順)のアシストモード
        /// </summary>
        private static DuAssistModeSettingData.Base[] GetModes(DuAssistModeSettingData data)
        {
            return new DuAssistModeSettingData.Base[] { data.boost, data.trail, data.eco };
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
