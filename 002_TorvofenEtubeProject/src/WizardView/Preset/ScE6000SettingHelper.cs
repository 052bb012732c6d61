/*
 * Builds, adjusts and writes the display settings of the SC cycle computer models that this helper
 * branches on (SC-E6000, SC-E6010, SC-E8000). GetSettingDefinitions produces named setting items
 * whose presence and defaults depend on the model number, the current bike type and the default
 * firmware version. UpdateSettings and ConvertPresetIntoInitialSetting enable the backlight
 * brightness item only while the backlight mode is not off. SetSettings reads the items back by
 * name, parses each value as a byte and sends them to the unit one call at a time. The item names
 * are the only link between these methods and the DisplayContentBits table, so renaming an item in
 * one place breaks the lookups in the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeProject.WizardView;
using System.Resources;

using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// Setting helper for the SC unit family; one instance serves whichever model spec it is built
    /// with, and every model-specific choice below is made at call time from UnitSpec.
    /// </summary>
    public class ScE6000SettingHelper
        : UnitSettingHelper
    {
        /// <summary>
        /// The spec passed here decides which items appear and which defaults apply, because
        /// GetSettingDefinitions compares UnitSpec.ModelNo with model strings and UnitSpec with
        /// ScE6000Unit.Spec.
        /// </summary>
        public ScE6000SettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// Returns true for every spec this helper is built with; no model check is made here.
        /// </summary>
        protected override bool NeedsBikeInformation
        {
            get { return true; }
        }

        /// <summary>
        /// Returns a new list on each call, adding items in a fixed order and skipping those the
        /// model does not have; each selectable item gets its SelectedItem set before it is added,
        /// so no item leaves here without a default.
        /// </summary>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            // fv is used only in the two cadence-support checks below, so changing it changes
            // nothing but whether the Cadence item is added.
            FirmwareVersion fv = DefalutFirmwareVersion.GetDefalutFirmwareVersion(this.UnitSpec);
            //	IF SCのバージョンがSC-E6010、機種がクロスバイクの場合は
            //		SCのバージョンを「0301000000」で呼び出す
            if (this.UnitSpec.ModelNo == "SC-E6010" &&
                ApplicationCommons.CurrentBikeType.BikeType == BikeType.CityTrekking &&
                !SCSettingDefine.IsSupportedVersionToCadePowCal(fv)) {
                // Overwrites fv in place only for an SC-E6010 on a CityTrekking bike whose default
                // firmware fails the cadence support check; other models and bike types keep the
                // default version.
                fv.Set(0x03, 0x01, 0x00, 0x00);
            }

            // All three bike-information items share one condition and are created hidden with
            // empty values, so when the option is off none of them exist and lookups by name for
            // them find nothing.
            List<SettingItem> items = new List<SettingItem>();
            // Bike information
            if (EBikeCancelingLimitationSetting.Instance.IsOptionAvailable) {
                TextSettingItem item = new TextSettingItem()
                {
                    Name = "BikeBrand",
                    DisplayName = TextTableManager.GetCommonText("BikeBrand"),
                    SettingValue = string.Empty,
                    Visible = false
                };
                items.Add(item);
            }
            if (EBikeCancelingLimitationSetting.Instance.IsOptionAvailable) {
                TextSettingItem item = new TextSettingItem()
                {
                    Name = "BikeModel",
                    DisplayName = TextTableManager.GetCommonText("BikeModel"),
                    SettingValue = string.Empty,
                    Visible = false
                };
                items.Add(item);
            }
            if (EBikeCancelingLimitationSetting.Instance.IsOptionAvailable) {
                TextSettingItem item = new TextSettingItem()
                {
                    Name = "BikeName",
                    DisplayName = TextTableManager.GetCommonText("BikeName"),
                    SettingValue = string.Empty,
                    Visible = false
                };
                items.Add(item);
            }

            // Distance unit
            SelectableSettingItem distanceUnit = new SelectableSettingItem()
            {
                Name = "DistanceUnit",
                DisplayName = TextTableManager.GetCommonText("DistanceUnit"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("km")),
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("mile"))
                }
            };
            // The first selection is value "0", so the distance unit defaults to km.
            distanceUnit.SelectedItem = distanceUnit.Selections.First();
            items.Add(distanceUnit);

            // Trip information
            SelectableSettingItem tripTime = new SelectableSettingItem()
            {
                Name = "TripTime",
                DisplayName = TextTableManager.GetCommonText("DrivingTime"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
            };
            // Selections are ordered show ("1") then hide ("0"), so Last() means hidden and
            // First() means shown; the trip items all default to hidden for the ScE6000Unit spec
            // and to shown for every other spec.
            tripTime.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? tripTime.Selections.Last() : tripTime.Selections.First();
            items.Add(tripTime);

            SelectableSettingItem tripAverageVelocity = new SelectableSettingItem()
            {
                Name = "AverageVelocity",
                DisplayName = TextTableManager.GetCommonText("AverageVelocity"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
            };
            tripAverageVelocity.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? tripAverageVelocity.Selections.Last() : tripAverageVelocity.Selections.First();
            items.Add(tripAverageVelocity);

            SelectableSettingItem tripMaximumVelocity = new SelectableSettingItem()
            {
                Name = "MaximumVelocity",
                DisplayName = TextTableManager.GetCommonText("MaximumVelocity"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
            };
            tripMaximumVelocity.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? tripMaximumVelocity.Selections.Last() : tripMaximumVelocity.Selections.First();
            items.Add(tripMaximumVelocity);

            // SC-E8000 gets no RangeOverview item, so SetSettings finds nothing under that name
            // and leaves its bit clear in the display contents byte.
            if (this.UnitSpec.ModelNo != "SC-E8000")
            {
                SelectableSettingItem tripRangeOverview = new SelectableSettingItem()
                {
                    Name = "RangeOverview",
                    DisplayName = TextTableManager.GetCommonText("RangeOverview"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
                };
                tripRangeOverview.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? tripRangeOverview.Selections.Last() : tripRangeOverview.Selections.First();
                items.Add(tripRangeOverview);
            }

            //	IF SCのバージョンがSC-E6010で0301000000以降でかつ機種がエクササイズバイク以外、またはSC-E8000の場合は
            //		SETTINGSにケイデンス設定を追加（ディスプレイ表示項目）
            if (this.UnitSpec.ModelNo == "SC-E6010" && SCSettingDefine.IsSupportedVersionToCadePowCal(fv) && ApplicationCommons.CurrentBikeType.BikeType != BikeType.OtherEBike ||
                this.UnitSpec.ModelNo == "SC-E8000") {
                // Because && binds tighter than ||, Cadence is added either for an SC-E6010 whose
                // version passes the support check on any bike type except OtherEBike, or for any
                // SC-E8000 regardless of version or bike type.
                SelectableSettingItem cadence = new SelectableSettingItem()
                {
                    Name = "Cadence",
                    DisplayName = TextTableManager.GetCommonText("Cadence"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
                };
                cadence.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? cadence.Selections.Last() : cadence.Selections.First();
                items.Add(cadence);
            }

            //	IF SCのバージョンがSC-E8000の場合は
            //		SETTINGSに現在時刻の追加（ディスプレイ表示項目）
            if (this.UnitSpec.ModelNo == "SC-E8000")
            {
                // Only SC-E8000 gets this item; it maps to bit 0x80 in DisplayContentBits.
                SelectableSettingItem nowtime = new SelectableSettingItem()
                {
                    Name = "NowTime",
                    DisplayName = TextTableManager.GetCommonText("NowTime"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show"))
                }
                };
                nowtime.SelectedItem = this.UnitSpec == ScE6000Unit.Spec ? nowtime.Selections.Last() : nowtime.Selections.First();
                items.Add(nowtime);
            }

            // Value "1" asks SetSettings to write the PC clock to the unit at the time of writing;
            // "0" leaves the unit clock unchanged. The display-text keys match
            // ParameterNames.PcTime and ParameterNames.DontSet.
            SelectableSettingItem time = new SelectableSettingItem()
            {
                Name = "Time",
                DisplayName = TextTableManager.GetCommonText("Time"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("PC time")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("don't set")),
                }
            };
            time.SelectedItem = time.Selections.First();
            items.Add(time);

            // Beep defaults to the first selection, value "1".
            SelectableSettingItem beep = new SelectableSettingItem()
            {
                Name = "Beep",
                DisplayName = TextTableManager.GetCommonText("Beep"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("ONStr")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("OFFStr")),
                }
            };
            beep.SelectedItem = beep.Selections.First();
            items.Add(beep);

            if (this.UnitSpec.ModelNo == "SC-E6000" || this.UnitSpec.ModelNo == "SC-E6010")
            {
                // Backlight values are not in display order: "1" is on, "0" off and "2" manual;
                // the default is the first entry, value "1".
                SelectableSettingItem backlight = new SelectableSettingItem()
                {
                    Name = "BackLight",
                    DisplayName = TextTableManager.GetCommonText("BackLight"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("ONStr")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("OFFStr")),
                    new SelectableSettingItem.SelectionItem("2", TextTableManager.GetCommonText("BackLightManual")),
                }
                };
                backlight.SelectedItem = backlight.Selections.First();
                items.Add(backlight);
            }

            if (this.UnitSpec.ModelNo == "SC-E6010" || this.UnitSpec.ModelNo == "SC-E8000") {
                // Brightness values are percentages in steps of 20 from 20 to 100, with display
                // text from SCSettingDefine.
                SelectableSettingItem backLightBrightness = new SelectableSettingItem()
                {
                    Name = "BackLightBrightness",
                    DisplayName = TextTableManager.GetCommonText("BackLightBrightness"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("20", SCSettingDefine.GetStringBackLightBrightness(20)),
                    new SelectableSettingItem.SelectionItem("40", SCSettingDefine.GetStringBackLightBrightness(40)),
                    new SelectableSettingItem.SelectionItem("60", SCSettingDefine.GetStringBackLightBrightness(60)),
                    new SelectableSettingItem.SelectionItem("80", SCSettingDefine.GetStringBackLightBrightness(80)),
                    new SelectableSettingItem.SelectionItem("100", SCSettingDefine.GetStringBackLightBrightness(100)),
                }
                };
                // Picks the default by value rather than by position, so reordering the selections
                // keeps 60 as the default.
                backLightBrightness.SelectedItem = backLightBrightness.Selections.Where(item => item.Value == "60").First();
                items.Add(backLightBrightness);
            }

            // Language values 0 to 5 are sent as bytes by SetSettings; English, value "0", is the
            // default.
            SelectableSettingItem language = new SelectableSettingItem()
            {
                Name = "Language",
                DisplayName = TextTableManager.GetCommonText("Language"),
                Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("English")),
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("French")),
                    new SelectableSettingItem.SelectionItem("2", TextTableManager.GetCommonText("German")),
                    new SelectableSettingItem.SelectionItem("3", TextTableManager.GetCommonText("Dutch")),
                    new SelectableSettingItem.SelectionItem("4", TextTableManager.GetCommonText("Italian")),
                    new SelectableSettingItem.SelectionItem("5", TextTableManager.GetCommonText("Spanish")),
                }
            };
            language.SelectedItem = language.Selections.First();
            items.Add(language);

            if (this.UnitSpec.ModelNo == "SC-E6010")
            {
                // Only SC-E6010 gets a font colour item; the default is white, value "0".
                SelectableSettingItem fontColor = new SelectableSettingItem()
                {
                    Name = "FontColor",
                    DisplayName = TextTableManager.GetCommonText("FontColor"),
                    Selections = new SelectableSettingItem.SelectionItem[]
                {
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("FontColorWhite")),
                    new SelectableSettingItem.SelectionItem("1", TextTableManager.GetCommonText("FontColorBlack")),
                }
                };
                fontColor.SelectedItem = fontColor.Selections.First();
                items.Add(fontColor);
            }

            // Item order in this list does not matter to SetSettings, which finds each item by
            // name.
            return items;
        }

        /// <summary>
        /// Returns the items whose state changed because of updatedItem, so the caller can refresh
        /// only those; an empty list means nothing else changed.
        /// </summary>
        public override IEnumerable<SettingItem> UpdateSettings(IEnumerable<UnitWorkingData> workingDataSet, SettingItem updatedItem)
        {
            List<SettingItem> items = new List<SettingItem>();
            // Does nothing unless the working set holds an SC-E6010; the other models are left out
            // of the backlight-to-brightness link here.
            if (workingDataSet.Any(d => d.TargetUnitSpec == ScE6010Unit.Spec) == false)
            {
                return items;
            }
            // Reads the settings of the first working data whose spec category is SC.
            IEnumerable<SettingItem> settings = workingDataSet.First(d => d.TargetUnitSpec.Category == UnitCategory.SC).Settings;
            if (settings != null)
            {
                //選択した設定項目がバックライト点灯モード設定の場合の処理
                if (updatedItem != null)
                {
                    // Only a change to BackLight has a dependent item; any other item name, or a
                    // null updatedItem, falls through to the empty list.
                    if (updatedItem.Name == "BackLight")
                    {
                        // First throws if either name is missing from the settings, and that
                        // exception is not caught here.
                        SettingItem backLight = settings.First(s => s.Name == "BackLight");
                        SettingItem backLightBrightness = settings.First(s => s.Name == "BackLightBrightness");
                        if (backLight != null && backLightBrightness != null)
                        {
                            //バックライトの点灯モード　"手動" か "自動" の場合、バックライト明るさを有効にする 
                            if (byte.Parse(backLight.SettingValue.ToString()) != (byte)ScE6000BlMode.BlOff)
                            {
                                // Example: a BackLight value of "2" (manual) or "1" (on) differs
                                // from the off mode and enables brightness; the off value disables
                                // it while keeping its selected value.
                                backLightBrightness.Enabled = true;
                            }
                            else
                            {
                                backLightBrightness.Enabled = false;
                            }

                        }
                        // Only the brightness item is returned, because it is the only one whose
                        // Enabled state was changed.
                        return new SettingItem[] {
                             backLightBrightness
                        };
                    }
                }
            }
            // Reached when settings is null or the update is not for BackLight.
            return items;
        }

        /// <summary>
        /// 表示項目のビット(SetDisplayContentsで書く値の論理和)
        /// </summary>
        internal static readonly Dictionary<string, byte> DisplayContentBits = new Dictionary<string, byte>
        {
            { "TripTime", 0x01 },
            { "AverageVelocity", 0x02 },
            { "MaximumVelocity", 0x04 },
            { "RangeOverview", 0x08 },
            { "Cadence", 0x10 },
            { "NowTime", 0x80 },
        };

        /// <summary>
        /// 設定項目をサイクルコンピューターに書き込む。項目がないもの(型番による)は書かない。
        /// 最初に失敗したところで止まる。
        /// </summary>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            // Writes in a fixed order: distance unit, display contents, clock, buzzer, backlight
            // mode, brightness, language, font colour. It returns false at the first call that
            // reports failure, so later settings stay unwritten; it returns true only when every
            // attempted write succeeds.
            var slotNo = uwd.TargetUnit.SlotNo;
            // Returns null when the working data has no item of that name, which lets each write
            // below be skipped for models without that item. A present item must hold text that
            // byte.Parse accepts, in 0 to 255.
            Func<string, byte?> value = name =>
            {
                var item = uwd.Settings.FirstOrDefault(s => s.Name == name);
                return item == null ? (byte?)null : byte.Parse(item.SettingValue.ToString());
            };
            // A parse failure or any exception from a write is logged and turned into false, so
            // callers see a single success flag.
            try
            {
                var distanceUnit = value("DistanceUnit");
                // A missing DistanceUnit item is skipped, not treated as a failure.
                if (distanceUnit.HasValue && !SCUnitDataLink.SetDisplayDistanceUnit(slotNo, distanceUnit.Value))
                {
                    return false;
                }
                // Display contents are always written, even if no display item exists: with none
                // present, contents stays 0 and every display field is switched off.
                byte contents = 0;
                // Example: TripTime "1", Cadence "1" and every other item "0" or absent gives 0x01
                // | 0x10 = 0x11. A null from value() compares unequal to 1, so absent items leave
                // their bit clear.
                foreach (var bit in DisplayContentBits)
                {
                    if (value(bit.Key) == 1)
                    {
                        contents |= bit.Value;
                    }
                }
                // One call writes every display-item flag at once, so a single failure here covers
                // all of them.
                if (!SCUnitDataLink.SetDisplayContents(slotNo, contents))
                {
                    return false;
                }
                // The clock is written only when Time is "1", using DateTime.Now at this moment,
                // not when the setting was chosen. A missing Time item or the "0" choice writes
                // nothing.
                if (value("Time") == 1 && !SCUnitDataLink.SetTimerDate(slotNo, DateTime.Now))
                {
                    return false;
                }
                var beep = value("Beep");
                if (beep.HasValue && !SCUnitDataLink.SetBuzzerMode(slotNo, beep.Value))
                {
                    return false;
                }
                // SC-E8000 has no BackLight item, so it skips this write but still gets the
                // brightness write below.
                var backLight = value("BackLight");
                if (backLight.HasValue && !SCUnitDataLink.SetBackLightMode(slotNo, backLight.Value))
                {
                    return false;
                }
                var brightness = value("BackLightBrightness");
                if (brightness.HasValue && !SCUnitDataLink.SetBackLightBrightness(slotNo, brightness.Value))
                {
                    return false;
                }
                var language = value("Language");
                if (language.HasValue && !SCUnitDataLink.SetDisplayLanguage(slotNo, language.Value))
                {
                    return false;
                }
                var fontColor = value("FontColor");
                // A missing FontColor item counts as success, so every model without one ends with
                // true when the earlier writes succeed.
                return !fontColor.HasValue || SCUnitDataLink.SetFontColor(slotNo, fontColor.Value);
            }
            catch (Exception e)
            {
                // Every exception is logged and then reported only as false.
                Log.ExceptionLog(e);
                return false;
            }
        }

        // ユニットインスタンス(workingData)の初期化用関数から呼び出す
        //SC-E6010（E-BIKE用ディスプレイ）のバックライトと輝度はlinkモデルと同様の処理
        public override void ConvertPresetIntoInitialSetting(PresetData presetData, UnitWorkingData uwd)
        {
            // The base conversion runs first, and the BackLight value read below is whatever the
            // settings hold after it.
            base.ConvertPresetIntoInitialSetting(presetData, uwd);
            // Only SC-E6010 gets its brightness Enabled state set from the backlight mode here;
            // other specs keep what the base conversion produced.
            if (uwd.TargetUnitSpec == ScE6010Unit.Spec) {
                // First throws if either item is missing, so an SC-E6010 working set must contain
                // both names.
                SettingItem backLight = uwd.Settings.First(s => s.Name == "BackLight");
                SettingItem backLightBrightness = uwd.Settings.First(s => s.Name == "BackLightBrightness");
                if (backLight != null && backLightBrightness != null) {
                    //バックライトの点灯モード　"手動" か "自動" の場合、バックライト明るさを有効にする 
                    if (byte.Parse(backLight.SettingValue.ToString()) != (byte)ShushuLinkBlMode.BlOff) {
                        // Compares against ShushuLinkBlMode.BlOff, while UpdateSettings compares
                        // against ScE6000BlMode.BlOff; a change to one comparison must be matched
                        // in the other.
                        backLightBrightness.Enabled = true;
                    } else {
                        backLightBrightness.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the same strings that GetSettingDefinitions passes as text keys for the Time
        /// selections.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// Equals the key used for the Time selection with value "0".
            /// </summary>
            public const string DontSet = "don't set";
            public const string PcTime = "PC time";
        }

    }
}
