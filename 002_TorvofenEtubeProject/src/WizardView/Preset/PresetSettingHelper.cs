using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// ユニットのプリセット対象の設定値を読み込み、書き込む。
    /// ドライブユニットはユニットログ定義にある設定値(対応バージョン・自転車タイプのもの)、
    /// ディスプレイは表示・操作の設定値、スイッチは各ボタンの機能を扱う。
    /// </summary>
    public class PresetSettingHelper
    {
        /// <summary>
        /// ドライブユニットの設定値のうち、プリセットで扱うもの(ユニットログ定義のキー)
        /// </summary>
        private static readonly string[] DuSettingNames =
        {
            "TireCircumference", "Lamp", "FrontTeeth", "LightingTime", "MountingAngle", "StartMode", "WalkAssist",
            "AssistPattern", "RidingCharacteristic",
            "AssistModeBoostRatio", "AssistModeBoostTorque", "AssistModeBoostPowerLimit",
            "AssistModeTrailRatio", "AssistModeTrailTorque", "AssistModeTrailPowerLimit",
            "AssistModeEcoRatio", "AssistModeEcoTorque", "AssistModeEcoPowerLimit",
        };

        /// <summary>
        /// アシストモード名とアシストモードID
        /// </summary>
        private static readonly Dictionary<string, byte> AssistModes = new Dictionary<string, byte>
        {
            { "Boost", 3 }, { "Trail", 2 }, { "Eco", 1 },
        };

        public PresetSettingHelper(UnitSpec spec)
        {
            this.UnitSpec = spec;
        }

        /// <summary>対象のユニットの仕様</summary>
        public UnitSpec UnitSpec { get; private set; }

        /// <summary>
        /// ユニットから設定値を読み込む。
        /// </summary>
        /// <param name="isPreset">プリセットにするか(しないなら、未設定の値もそのまま読む)</param>
        /// <exception cref="ReadErrorException">通信できなかった</exception>
        /// <exception cref="InvalidDataException">ユニットが設定値を持っていない</exception>
        public IEnumerable<SettingValue> ReadSettingValues(Unit unit, bool isPreset = true)
        {
            var values = new List<SettingValue>();
            if (this.UnitSpec.Category == UnitCategory.DU)
            {
                foreach (var item in this.GetDuSettingItems(unit))
                {
                    long? value = item.GetUnitLogData(unit.SlotNo);
                    if (value == null)
                    {
                        throw new ReadErrorException(item.Key);
                    }
                    // 未設定の値(バックアップの初期値)のままなら、プリセットにできない
                    if (isPreset && !SCBackupHelper.IsSetBackUp(item.Key, (int)value.Value))
                    {
                        throw new InvalidDataException(item.Key);
                    }
                    values.Add(new SettingValue(item.Key, value.Value.ToString()));
                }
            }
            else if (this.UnitSpec.Category == UnitCategory.SC)
            {
                byte b = 0;
                Action<string, bool, bool> add = (name, supported, result) =>
                {
                    if (supported)
                    {
                        if (!result)
                        {
                            throw new ReadErrorException(name);
                        }
                        values.Add(new SettingValue(name, b.ToString()));
                    }
                };
                add("DistanceUnit", true, SCUnitDataLink.GetDisplayDistanceUnit(unit.SlotNo, out b));
                if (this.HasDisplayContentItems)
                {
                    // 表示項目は、設定画面の項目と同じ名前で、項目ごとに表示する(1)かしない(0)か
                    if (!SCUnitDataLink.GetDisplayContents(unit.SlotNo, out b))
                    {
                        throw new ReadErrorException("DisplayContents");
                    }
                    values.AddRange(ScE6000SettingHelper.DisplayContentBits.Select(bit => new SettingValue(bit.Key, (b & bit.Value) != 0 ? "1" : "0")));
                }
                else
                {
                    add("DisplayContents", true, SCUnitDataLink.GetDisplayContents(unit.SlotNo, out b));
                }
                add("Beep", true, SCUnitDataLink.GetBuzzerMode(unit.SlotNo, out b));
                add("BackLight", this.HasBackLightMode, this.HasBackLightMode && SCUnitDataLink.GetBackLightMode(unit.SlotNo, out b));
                add("Language", true, SCUnitDataLink.GetDisplayLanguage(unit.SlotNo, out b));
                add("FontColor", this.HasFontColor, this.HasFontColor && SCUnitDataLink.GetFontColor(unit.SlotNo, out b));
                if (this.HasBackLightBrightness)
                {
                    ushort brightness;
                    if (!SCUnitDataLink.GetBackLightBrightness(unit.SlotNo, out brightness))
                    {
                        throw new ReadErrorException("BackLightBrightness");
                    }
                    values.Add(new SettingValue("BackLightBrightness", brightness.ToString()));
                }
            }

            var swUnit = unit as SwitchFunctionalUnit;
            if (swUnit != null)
            {
                if (!swUnit.LoadSwitchCondition())
                {
                    throw new ReadErrorException("SwitchCondition");
                }
                swUnit.Buttons.Where(btn => btn.IsCustomizeEnabled)
                    .ForEach(btn => values.Add(new SettingValue(btn.ButtonType.GetKeyName(), btn.ConditionValue.ToString())));
            }
            return values;
        }

        /// <summary>
        /// 設定値をユニットに書き込む。最初に失敗したところで止める。
        /// </summary>
        /// <returns>すべて書き込めたらtrue</returns>
        public bool WriteSettingValues(Unit unit, IEnumerable<SettingValue> values)
        {
            // 値が数値でないなど、書き込めない設定値はログに残してfalseを返す
            try
            {
                return this.WriteSettings(unit, values.ToDictionary(v => v.Name, v => v.Value));
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }

        private bool WriteSettings(Unit unit, Dictionary<string, string> settings)
        {
            Func<string, bool> has = settings.ContainsKey;
            byte slot = unit.SlotNo;
            if (this.UnitSpec.Category == UnitCategory.DU)
            {
                if ((has("TireCircumference") && !DUUnitDataLink.SetTireCircumference(slot, ushort.Parse(settings["TireCircumference"])))
                    || (has("Lamp") && !DUUnitDataLink.SetLamp(slot, byte.Parse(settings["Lamp"])))
                    || (has("FrontTeeth") && !DUUnitDataLink.SetFrontTeeth(slot, byte.Parse(settings["FrontTeeth"])))
                    || (has("LightingTime") && !DUUnitDataLink.SetLightingTime(slot, ushort.Parse(settings["LightingTime"])))
                    || (has("MountingAngle") && !DUUnitDataLink.SetMountingAngle(slot, short.Parse(settings["MountingAngle"])))
                    || (has("StartMode") && !DUUnitDataLink.SetStartMode(slot, byte.Parse(settings["StartMode"])))
                    || (has("WalkAssist") && !DUUnitDataLink.SetWalkAssistPower(slot, byte.Parse(settings["WalkAssist"])))
                    || (has("AssistPattern") && !DUUnitDataLink.SetAssistPattern(slot, byte.Parse(settings["AssistPattern"])))
                    || (has("RidingCharacteristic") && !DUUnitDataLink.SetAssistPattern(slot, byte.Parse(settings["RidingCharacteristic"]))))
                {
                    return false;
                }
                // 比率・トルク・出力上限は、アシストモードごとにまとめて書き込む
                foreach (var mode in AssistModes)
                {
                    string key = "AssistMode" + mode.Key;
                    if (has(key + "Ratio") && has(key + "Torque") && has(key + "PowerLimit")
                        && !DUUnitDataLink.SetAssitModeOutput(slot, mode.Value,
                            ushort.Parse(settings[key + "Ratio"]), ushort.Parse(settings[key + "Torque"]), ushort.Parse(settings[key + "PowerLimit"])))
                    {
                        return false;
                    }
                }
            }
            else if (this.UnitSpec.Category == UnitCategory.SC)
            {
                if ((has("DistanceUnit") && !SCUnitDataLink.SetDisplayDistanceUnit(slot, byte.Parse(settings["DistanceUnit"])))
                    || (has("DisplayContents") && !SCUnitDataLink.SetDisplayContents(slot, byte.Parse(settings["DisplayContents"])))
                    || (ScE6000SettingHelper.DisplayContentBits.Keys.Any(has)
                        && !SCUnitDataLink.SetDisplayContents(slot, (byte)ScE6000SettingHelper.DisplayContentBits.Where(bit => has(bit.Key) && settings[bit.Key] == "1").Sum(bit => bit.Value)))
                    || (has("Beep") && !SCUnitDataLink.SetBuzzerMode(slot, byte.Parse(settings["Beep"])))
                    || (has("BackLight") && !SCUnitDataLink.SetBackLightMode(slot, byte.Parse(settings["BackLight"])))
                    || (has("BackLightBrightness") && !SCUnitDataLink.SetBackLightBrightness(slot, ushort.Parse(settings["BackLightBrightness"])))
                    || (has("Language") && !SCUnitDataLink.SetDisplayLanguage(slot, byte.Parse(settings["Language"])))
                    || (has("FontColor") && !SCUnitDataLink.SetFontColor(slot, byte.Parse(settings["FontColor"]))))
                {
                    return false;
                }
            }

            var swUnit = unit as SwitchFunctionalUnit;
            if (swUnit != null)
            {
                var conditions = swUnit.Buttons.Where(btn => has(btn.ButtonType.GetKeyName()))
                    .ToDictionary(btn => btn.ButtonType, btn => byte.Parse(settings[btn.ButtonType.GetKeyName()]));
                if (conditions.Any())
                {
                    // 書き込む前にスイッチの現在の設定を読み込んでおく
                    if (!swUnit.IsButtonConditionLoaded && !swUnit.LoadSwitchCondition())
                    {
                        return false;
                    }
                    return swUnit.SetSwitchCondition(conditions);
                }
            }
            return true;
        }

        /// <summary>
        /// ユニットのファームウェアバージョンと現在の自転車タイプで読める、ドライブユニットの設定値の定義
        /// </summary>
        private IEnumerable<UnitLogDefinitionItem> GetDuSettingItems(Unit unit)
        {
            string bikeType = UnitManager.CurrentBikeTypeDataLink.ToString();
            int version = (unit.Version ?? FirmwareVersion.Invalid).ToInteger();
            return this.UnitSpec.UnitLogDefinitions
                .Where(item => DuSettingNames.Contains(item.Key))
                .Where(item => item.LogEnableVersion == null || item.LogEnableVersion.ToInteger() <= version)
                .Where(item => item.LogEnableBikeType == null || item.LogEnableBikeType.Contains(bikeType));
        }

        /// <summary>表示項目を項目ごとに設定するディスプレイ(ScE6000SettingHelperのもの)か</summary>
        private bool HasDisplayContentItems
        {
            get { return this.UnitSpec.ModelNo.In("SC-E6000", "SC-E6010", "SC-E8000"); }
        }

        /// <summary>バックライトの点灯モードを持つディスプレイか</summary>
        private bool HasBackLightMode
        {
            get { return this.UnitSpec.ModelNo != "SC-E8000"; }
        }

        /// <summary>バックライトの明るさを持つディスプレイか</summary>
        private bool HasBackLightBrightness
        {
            get { return this.UnitSpec.ModelNo.In("SC-E6010", "SC-E8000"); }
        }

        /// <summary>文字色を持つディスプレイか</summary>
        private bool HasFontColor
        {
            get { return this.UnitSpec.ModelNo == "SC-E6010"; }
        }
    }
}
