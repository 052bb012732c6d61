/*
 * Builds the initial-setting items for an SC unit and writes the user's choices to the device.
 * GetSettingDefinitions returns items for the distance unit, four show/hide display toggles, the
 * clock, buzzer, backlight and language, each with a default already chosen. SetSettings finds
 * each item by its name in SettingNames and sends its value to the unit's slot through
 * SCUnitDataLink, one call per setting, in a fixed order. The four toggles are merged into one
 * display-contents byte. It stops and returns false at the first failed call or exception, so the
 * settings before that point stay written.
 */
namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    using Torvofen.EtubeCommons;
    using Torvofen.EtubeDataLinks;
    using Torvofen.EtubeProject.WizardView.Preset;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// SC report setting.
    /// </summary>
    public class ScSettingHelper : UnitSettingHelper
    {
        /// <summary>
        /// 機能設定の型ごとのパラメータ名.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// 指定しないときのパラメータ名.
            /// </summary>
            public const string DontSet = "don't set";

            /// <summary>
            /// 時刻を指定するときのパラメータ名.
            /// </summary>
            public const string SpecifiedTime = "specified time";

            /// <summary>
            /// PCの時刻を設定するときのパラメータ名.
            /// </summary>
            public const string PcTime = "PC time";
        }

        /// <summary>
        /// 機能設定ごとに一意となるType.
        /// </summary>
        public static class SettingNames
        {
            /// <summary>
            /// 距離単位のSetting name。
            /// </summary>
            public const string DistanceUnit = "DistanceUnit";

            /// <summary>
            /// 運転時間のSetting name。
            /// </summary>
            public const string DrivingTime = "DrivingTime";

            /// <summary>
            /// 平均速度のSetting name。
            /// </summary>
            public const string AverageVelocity = "AverageVelocity";

            /// <summary>
            /// 最高速度のSetting name。
            /// </summary>
            public const string MaximumVelocity = "MaximumVelocity";

            /// <summary>
            /// 航続距離のSetting name。
            /// </summary>
            public const string RangeOverview = "RangeOverview";

            /// <summary>
            /// 現時刻のSetting name。
            /// </summary>
            public const string Time = "Time";

            /// <summary>
            /// ブザーのSetting name。
            /// </summary>
            public const string Beep = "Beep";

            /// <summary>
            /// バックライトのSetting name。
            /// </summary>
            public const string BackLight = "BackLight";

            /// <summary>
            /// 言語のSetting name。
            /// </summary>
            public const string Language = "Language";

            /// <summary>
            /// 最大ギア段数のSetting name。
            /// </summary>
            public const string MaxGear = "MaxGear";
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="spec">Target unit's spec.</param>
        public ScSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// Get setting item definitions.
        /// </summary>
        /// <returns>Collection of <see cref="SettingItem" /></returns>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            var items = new List<SettingItem>();

            // Each selection's value is the enum cast to byte and then written as a decimal
            // string, because SetSettings later reads it back with byte.Parse.
            var unit = new SelectableSettingItem()
            {
                Name = SettingNames.DistanceUnit,
                DisplayName = TextTableManager.GetCommonText("DistanceUnit"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)DistanceUnitType.KM).ToString(), TextTableManager.GetCommonText("km")),
                    new SelectableSettingItem.SelectionItem(((byte)DistanceUnitType.MILE).ToString(), TextTableManager.GetCommonText("mile"))
                }
            };
            // km is the default because it is listed first.
            unit.SelectedItem = unit.Selections.First();
            items.Add(unit);

            // Each show/hide toggle stores its own SpeedMode byte for "show" and "0" for "not
            // show", so OR-ing the four values in SetSettings keeps only the flags that are shown.
            var ride = new SelectableSettingItem()
            {
                Name = SettingNames.DrivingTime,
                DisplayName = TextTableManager.GetCommonText("DrivingTime"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)SpeedMode.DrivingTime).ToString(), TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show")),
                }
            };
            // Taking Last makes "not show" (value "0") the default for this toggle and the three
            // after it.
            ride.SelectedItem = ride.Selections.Last();
            items.Add(ride);

            var avgv = new SelectableSettingItem()
            {
                Name = SettingNames.AverageVelocity,
                DisplayName = TextTableManager.GetCommonText("AverageVelocity"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)SpeedMode.AverageVelocity).ToString(), TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show")),
                }
            };
            avgv.SelectedItem = avgv.Selections.Last();
            items.Add(avgv);

            var mv = new SelectableSettingItem()
            {
                Name = SettingNames.MaximumVelocity,
                DisplayName = TextTableManager.GetCommonText("MaximumVelocity"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)SpeedMode.MaximumVelocity).ToString(), TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show")),
                }
            };
            mv.SelectedItem = mv.Selections.Last();
            items.Add(mv);

            var ro = new SelectableSettingItem()
            {
                Name = SettingNames.RangeOverview,
                DisplayName = TextTableManager.GetCommonText("RangeOverview"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)SpeedMode.RangeOverview).ToString(), TextTableManager.GetCommonText("show")),
                    new SelectableSettingItem.SelectionItem("0", TextTableManager.GetCommonText("not show")),
                }
            };
            ro.SelectedItem = ro.Selections.Last();
            items.Add(ro);

            // The clock item is a button, not a list, so its value is one of the ParameterNames
            // strings and its chosen DateTime is carried separately in Tag. It defaults to setting
            // the unit from the PC clock.
            var t = new ButtonSettingItem()
            {
                Name = SettingNames.Time,
                DisplayName = TextTableManager.GetCommonText("Time"),
                SettingValue = ParameterNames.PcTime,
                ClickHandler = btnSetting =>
                {
                    // The dialog is created for each click and disposed when the handler ends.
                    using (var sd = new ScTimeDialog())
                    {
                        sd.SettingParameter = btnSetting.SettingValue as string;
                        // Tag holds a DateTime only after the dialog has returned OK with a
                        // specified time, so it is unboxed only in that case.
                        if (sd.SettingParameter == ParameterNames.SpecifiedTime)
                        {
                            sd.InitialTime = (DateTime)btnSetting.Tag;
                        }

                        // The dialog runs modally, owned by the main form.
                        DialogResult result = sd.ShowDialog(MainFormManager.MainForm);
                        if (result == DialogResult.OK)
                        {
                            // Values are saved only on OK, so Cancel keeps the earlier choice and
                            // time.
                            btnSetting.SettingValue = sd.SettingParameter;
                            btnSetting.Tag = sd.SettingTime;
                        }
                    }
                },
                DisplayTextFunc = btnSetting =>
                {
                    // Maps the stored parameter to localized button text. Any value that is
                    // neither PC time nor specified time, null included, shows as "don't set".
                    var parameter = btnSetting.SettingValue as string;
                    switch (parameter)
                    {
                        case ParameterNames.PcTime:
                            return TextTableManager.GetCommonText("PC time");
                        case ParameterNames.SpecifiedTime:
                            return TextTableManager.GetCommonText("specified time");
                        default:
                            return TextTableManager.GetCommonText("don't set");
                    }
                }
            };
            items.Add(t);

            var beep = new SelectableSettingItem()
            {
                Name = SettingNames.Beep,
                DisplayName = TextTableManager.GetCommonText("Beep"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)BuzzerMode.ON).ToString(), TextTableManager.GetCommonText("ONStr")),
                    new SelectableSettingItem.SelectionItem(((byte)BuzzerMode.OFF).ToString(), TextTableManager.GetCommonText("OFFStr")),
                }
            };
            // Buzzer defaults to ON.
            beep.SelectedItem = beep.Selections.First();
            items.Add(beep);

            var backlight = new SelectableSettingItem()
            {
                Name = SettingNames.BackLight,
                DisplayName = TextTableManager.GetCommonText("BackLight"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)BackLightMode.ON).ToString(), TextTableManager.GetCommonText("ONStr")),
                    new SelectableSettingItem.SelectionItem(((byte)BackLightMode.OFF).ToString(), TextTableManager.GetCommonText("OFFStr")),
                    new SelectableSettingItem.SelectionItem(((byte)BackLightMode.MIN).ToString(), TextTableManager.GetCommonText("BackLightManual")),
                }
            };
            // Backlight offers three modes and defaults to ON, the first one.
            backlight.SelectedItem = backlight.Selections.First();
            items.Add(backlight);

            var lang = new SelectableSettingItem()
            {
                Name = SettingNames.Language,
                DisplayName = TextTableManager.GetCommonText("Language"),
                Selections = new[]
                {
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.English).ToString(), TextTableManager.GetCommonText("English")),
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.French).ToString(), TextTableManager.GetCommonText("French")),
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.German).ToString(), TextTableManager.GetCommonText("German")),
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.Dutch).ToString(), TextTableManager.GetCommonText("Dutch")),
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.Italian).ToString(), TextTableManager.GetCommonText("Italian")),
                    new SelectableSettingItem.SelectionItem(((byte)DisplayLanguage.Spanish).ToString(), TextTableManager.GetCommonText("Spanish"))
                }
            };
            // English is listed first, so it is the default language.
            lang.SelectedItem = lang.Selections.First();
            items.Add(lang);

            return items;
        }

        /// <summary>
        /// Set settings of unit by items.
        /// </summary>
        /// <param name="uwd">Unit working data.</param>
        /// <returns>Success: true</returns>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            // Every lookup below uses First, which throws if an item with that name is missing
            // from settings. The catch turns that into a false result, like a failed parse or
            // device call.
            var settings = uwd.Settings;
            var unit = uwd.TargetUnit;

            try
            {
                var setting = settings.First(s => s.Name == SettingNames.DistanceUnit);
                var value = byte.Parse(setting.SettingValue.ToString());
                // The first device write. Any false return stops the sequence here, and later
                // settings are not sent.
                if (!SCUnitDataLink.SetDisplayDistanceUnit(unit.SlotNo, value))
                {
                    return false;
                }

                // The four toggles are only read here and are sent together in one call after they
                // are combined.
                var ride = settings.First(s => s.Name == SettingNames.DrivingTime);
                var rideValue = byte.Parse(ride.SettingValue.ToString());

                var avgv = settings.First(s => s.Name == SettingNames.AverageVelocity);
                var avgvValue = byte.Parse(avgv.SettingValue.ToString());

                var mv = settings.First(s => s.Name == SettingNames.MaximumVelocity);
                var mvValue = byte.Parse(mv.SettingValue.ToString());

                var ro = settings.First(s => s.Name == SettingNames.RangeOverview);
                var roValue = byte.Parse(ro.SettingValue.ToString());

                // Worked case: if only DrivingTime is shown and the other three hold "0", the byte
                // sent equals (byte)SpeedMode.DrivingTime. If all four are "0", the byte is 0 and
                // nothing is shown.
                value = (byte)((byte)(rideValue | avgvValue) | (byte)(mvValue | roValue));
                if (!SCUnitDataLink.SetDisplayContents(unit.SlotNo, value))
                {
                    return false;
                }

                var timeSetting = settings.First(s => s.Name == SettingNames.Time);
                // MinValue means "do not touch the clock". It stays MinValue for DontSet and for
                // any unrecognized parameter, because the switch has no default branch.
                var time = DateTime.MinValue;
                switch (timeSetting.SettingValue.ToString())
                {
                    case ParameterNames.DontSet:
                        break;

                    case ParameterNames.SpecifiedTime:
                        // Tag must hold a DateTime here. A missing or wrong Tag throws, and the
                        // catch returns false.
                        time = (DateTime)timeSetting.Tag;
                        break;

                    case ParameterNames.PcTime:
                        time = DateTime.Now;
                        break;
                }

                // The clock is written only when a real time was chosen.
                if (DateTime.MinValue < time)
                {
                    // Drops the sub-second part, since one second is 10,000,000 ticks. For
                    // example, 12:00:05.7 becomes 12:00:05, so the read-back below can be compared
                    // for exact equality.
                    time = time.AddTicks(-(time.Ticks % 10000000L));    // 100nsec
                    if (!SCUnitDataLink.SetTimerDate(unit.SlotNo, time))
                    {
                        return false;
                    }

                    // Waits 100 ms after writing before reading the clock back.
                    System.Threading.Thread.Sleep(100);

                    var now = DateTime.MinValue;
                    // The written time is checked by reading it back. A failed read counts as a
                    // failed setting.
                    if (!SCUnitDataLink.GetTimerDate(unit.SlotNo, out now))
                    {
                        return false;
                    }

                    // The read-back value must equal the written value exactly, or the whole
                    // operation reports failure.
                    if (time != now)
                    {
                        return false;
                    }
                }

                // The buzzer, backlight and language are each parsed from their selection strings
                // and written one at a time.
                var beep = settings.First(s => s.Name == SettingNames.Beep);
                value = byte.Parse(beep.SettingValue.ToString());
                if (!SCUnitDataLink.SetBuzzerMode(unit.SlotNo, value))
                {
                    return false;
                }

                var backlight = settings.First(s => s.Name == SettingNames.BackLight);
                value = byte.Parse(backlight.SettingValue.ToString());
                if (!SCUnitDataLink.SetBackLightMode(unit.SlotNo, value))
                {
                    return false;
                }

                var lang = settings.First(s => s.Name == SettingNames.Language);
                value = byte.Parse(lang.SettingValue.ToString());
                if (!SCUnitDataLink.SetDisplayLanguage(unit.SlotNo, value))
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then turned into a false result, so callers only see
                // success or failure.
                Log.ExceptionLog(e);
                return false;
            }

            // Reached only after every device call above has returned true.
            return true;
        }
    }
}
