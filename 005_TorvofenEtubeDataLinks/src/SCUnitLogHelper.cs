/*
 * Maps a log key to a UnitLogDefinitionItem that pairs a reader with an optional report formatter.
 * The reader, GetUnitLogData, takes a slot number, asks SCUnitDataLink for the value and returns
 * it as a long, or null when the read fails. The formatter, GetToShowValueInReport, turns a stored
 * value into localized text through TextTableManager. The display-content keys share state: the
 * DrivingTime reader fetches the display flag byte and caches it as ScDisplayContents on E6000,
 * E6010 or E8000 unit objects. The AverageVelocity, MaximumVelocity, RangeOverview, Cadence and
 * NowTime readers only mask bits of that cache, so DrivingTime has to be read first, or they
 * return null or stale bits.
 */
using System;
using System.Linq;

using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    public static class SCUnitLogHelper
    {
        /// <summary>
        /// Keys are matched by exact string comparison, and a key that matches no branch returns
        /// null. Several items have no formatter (DisplayTime and the six suspension keys), so only
        /// their reader is set.
        /// </summary>
        public static UnitLogDefinitionItem CreateUnitLogDefinitionItem(string key)
        {
            if (key == "DistanceUnit")
            {
                return new UnitLogDefinitionItem{
                    Key = key,
                    UnitKey = null,// km or mile
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // 0 means km and any nonzero value means mile.
                        return (value == 0 ? TextTableManager.GetCommonTextUnitLog("km", langName) : TextTableManager.GetCommonTextUnitLog("mile", langName) );
                    },
                    GetUnitLogData = slotNo =>
                    {   
                        byte distanceUnit = 0;
                        // Every simple reader follows this pattern: a failed link call returns
                        // null, so a missing reading is never logged as 0.
                        if (!SCUnitDataLink.GetDisplayDistanceUnit(slotNo, out distanceUnit))
                        {
                            return null;
                        }

                        return (long)distanceUnit;
                    },
                };
            }
            else if (key == "BackLight")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // 0 shows OFF and 1 shows ON. Any other value, for example 2, falls
                        // through to the "BackLightManual" text.
                        switch (value)
                        {
                            case 0:
                                return TextTableManager.GetCommonTextUnitLog("OFFStr", langName);
                            case 1:
                                return TextTableManager.GetCommonTextUnitLog("ONStr", langName);
                        }

                        return TextTableManager.GetCommonTextUnitLog("BackLightManual", langName);
                    },
                    GetUnitLogData = slotNo =>
                    {
                        byte backLight = 0;
                        if (!SCUnitDataLink.GetBackLightMode(slotNo, out backLight))
                        {
                            return null;
                        }

                        return (long)backLight;
                    },
                };
            }
            else if (key == "Beep")
            {
                return new UnitLogDefinitionItem {
                    Key = key,
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // Only 1 shows ON; 0 and every other value show OFF.
                        return (value ==1 ? TextTableManager.GetCommonTextUnitLog("ONStr", langName) : TextTableManager.GetCommonTextUnitLog("OFFStr", langName) );
                    },
                    GetUnitLogData = slotNo =>
                    {
                        byte buzzer = 0;
                        if (!SCUnitDataLink.GetBuzzerMode(slotNo, out buzzer))
                        {
                            return null;
                        }

                        return (long)buzzer;
                    },
                };
            }
            else if (key == "Language")
            {
                return new UnitLogDefinitionItem {
                    Key = key,
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // Codes 0 to 5 map to the six language names in this order. A code outside
                        // that range, such as 6, shows "Unknown".
                        switch (value)
                        {
                            case 0:
                                return TextTableManager.GetCommonTextUnitLog("English", langName);
                            case 1:
                                return TextTableManager.GetCommonTextUnitLog("French", langName);
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("German", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Dutch", langName);
                            case 4:
                                return TextTableManager.GetCommonTextUnitLog("Italian", langName);
                            case 5:
                                return TextTableManager.GetCommonTextUnitLog("Spanish", langName);
                        }

                        return TextTableManager.GetCommonTextUnitLog("Unknown", langName);
                    },
                    GetUnitLogData = slotNo =>
                    {
                        byte language = 0;
                        if (!SCUnitDataLink.GetDisplayLanguage(slotNo, out language))
                        {
                            return null;
                        }

                        return (long)language;
                    },
                };
            }
            else if (key == "DisplayTime")
            {
                // The time is read as an int and widened unchanged. With no formatter, the report
                // gets no mapped text for it.
                return new UnitLogDefinitionItem {
                    Key = key,
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        int displayTime = 0;
                        if (!SCUnitDataLink.GetDisplayTime(slotNo, out displayTime))
                        {
                            return null;
                        }

                        return (long)displayTime;
                    },
                };
            }
            else if (key == "DrivingTime")
            {
                return new UnitLogDefinitionItem {
                    Key = key,
                    UnitKey = "",//show  or not show
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // Only exactly 1, the value the reader gives when bit 0 is set, shows
                        // "show".
                        if (value == 1)
                        {
                            return TextTableManager.GetCommonTextUnitLog("show", langName);
                        }
                        else
                        {
                            return TextTableManager.GetCommonTextUnitLog("not show", langName);
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        byte logFormat = 0;

                        // The unit is looked up among the current units first, then among the
                        // preset connecting units by slot number; the first match wins. If neither
                        // has the slot, unit stays null and every cast below gives null.
                        Unit unit = UnitManager.Get(slotNo);
                        if (unit == null)
                        {
                            unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                        }

                        // The casts are taken before the read so that the failure path can clear
                        // the cache on whichever display type the slot holds.
                        var su1 = unit as ScE6000Unit;
                        var su2 = unit as ScE6010Unit;
                        var su3 = unit as ScE8000Unit;
                        // On a failed read the cached flags are cleared, so the later
                        // display-content readers return null instead of reusing old bits.
                        if (!SCUnitDataLink.GetDisplayContents(slotNo, out logFormat))
                        {
                            if (su1 != null) su1.DisplayContents = null;
                            if (su2 != null) su2.DisplayContents = null;
                            if (su3 != null) su3.DisplayContents = null;
                            return null;
                        }

                        // A fresh ScDisplayContents is stored on each successful read, which
                        // replaces any earlier cache. Only this reader creates it.
                        if (su1 != null)
                        {
                            su1.DisplayContents = new ScDisplayContents();
                            su1.DisplayContents.Flg = logFormat;
                            // The bit is returned unshifted, so the result is 0 or 1 here. With
                            // flags 0x13 this returns 1.
                            return (long)(logFormat & 0x01);
                        }
                        else if (su2 != null)
                        {
                            su2.DisplayContents = new ScDisplayContents();
                            su2.DisplayContents.Flg = logFormat;
                            return (long)(logFormat & 0x01);
                        }
                        else if (su3 != null)
                        {
                            su3.DisplayContents = new ScDisplayContents();
                            su3.DisplayContents.Flg = logFormat;
                            return (long)(logFormat & 0x01);
                        }

                        // A successful read on a slot that holds none of the three display types
                        // is still reported as null, and nothing is cached.
                        return null;
                    },
                };
            }
            else if (key == "AverageVelocity")
            {
                return new UnitLogDefinitionItem { 
                    Key = key,
                    UnitKey = "",//show  or not show
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // The reader returns the masked bit without shifting it, so "shown"
                        // arrives as 2, not 1; the comparison must use the bit's own value.
                        if (value == 2)
                        {
                            return TextTableManager.GetCommonTextUnitLog("show", langName);
                        }
                        else
                        {
                            return TextTableManager.GetCommonTextUnitLog("not show", langName);
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        Unit unit = UnitManager.Get(slotNo);
                        if (unit == null)
                        {
                            unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                        }

                        var su1 = unit as ScE6000Unit;
                        if (su1 != null)
                        {
                            // Null here means the DrivingTime reader has not stored flags for this
                            // unit yet, or its last read failed.
                            if (su1.DisplayContents == null) return null;

                            // With flags 0x13 (binary 10011), 0x13 & 0x02 = 2, so the formatter
                            // shows "show".
                            return (long)(su1.DisplayContents.Flg & 0x02);
                        }
                        var su2 = unit as ScE6010Unit;
                        if (su2 != null)
                        {
                            if (su2.DisplayContents == null) return null;

                            return (long)(su2.DisplayContents.Flg & 0x02);
                        }
                        var su3 = unit as ScE8000Unit;
                        if (su3 != null)
                        {
                            if (su3.DisplayContents == null) return null;

                            return (long)(su3.DisplayContents.Flg & 0x02);
                        }
                        return null;
                    },
                };
            }
            else if (key == "MaximumVelocity")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = "",//show  or not show
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // This matches 4, the unshifted value of bit 2.
                        if (value == 4)
                        {
                            return TextTableManager.GetCommonTextUnitLog("show", langName);
                        }
                        else
                        {
                            return TextTableManager.GetCommonTextUnitLog("not show", langName);
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        Unit unit = UnitManager.Get(slotNo);
                        if (unit == null)
                        {
                            unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                        }

                        var su1 = unit as ScE6000Unit;
                        if (su1 != null)
                        {
                            if (su1.DisplayContents == null) return null;

                            // With flags 0x13, 0x13 & 0x04 = 0, so the formatter shows "not show".
                            return (long)(su1.DisplayContents.Flg & 0x04);
                        }
                        var su2 = unit as ScE6010Unit;
                        if (su2 != null)
                        {
                            if (su2.DisplayContents == null) return null;

                            return (long)(su2.DisplayContents.Flg & 0x04);
                        }
                        var su3 = unit as ScE8000Unit;
                        if (su3 != null)
                        {
                            if (su3.DisplayContents == null) return null;

                            return (long)(su3.DisplayContents.Flg & 0x04);
                        }
                        return null;
                    },
                };
            }
            else if (key == "RangeOverview")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = "",//show  or not show
                    GetToShowValueInReport = (value, langName, modelNo) => {
                        // This matches 8, the unshifted value of bit 3.
                        if (value == 8)
                        {
                            return TextTableManager.GetCommonTextUnitLog("show", langName);
                        }
                        else
                        {
                            return TextTableManager.GetCommonTextUnitLog("not show", langName);
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        Unit unit = UnitManager.Get(slotNo);
                        if (unit == null)
                        {
                            unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                        }

                        var su1 = unit as ScE6000Unit;
                        if (su1 != null)
                        {
                            if (su1.DisplayContents == null) return null;

                            // With flags 0x0B, 0x0B & 0x08 = 8, so the formatter shows "show".
                            return (long)(su1.DisplayContents.Flg & 0x08);
                        }
                        var su2 = unit as ScE6010Unit;
                        if (su2 != null)
                        {
                            if (su2.DisplayContents == null) return null;

                            return (long)(su2.DisplayContents.Flg & 0x08);
                        }
                        var su3 = unit as ScE8000Unit;
                        if (su3 != null)
                        {
                            if (su3.DisplayContents == null) return null;

                            return (long)(su3.DisplayContents.Flg & 0x08);
                        }
                        return null;
                    },
                };
            }
            else if (key == "Cadence")
            {
                // Only this item sets LogEnableVersion and LogEnableBikeType. The bike types are
                // stored as the enum names that BikeType.ToString() returns.
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = "",//show  or not show
                        LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_SCE6010_CadPowCal,
                        LogEnableBikeType = new string[] { BikeType.EMTB.ToString(), BikeType.Single.ToString() },
                        GetToShowValueInReport = (value, langName, modelNo) => {
                            // This matches 16, the unshifted value of bit 4.
                            if (value == 16)
                            {
                                return TextTableManager.GetCommonTextUnitLog("show", langName);
                            }
                            else
                            {
                                return TextTableManager.GetCommonTextUnitLog("not show", langName);
                            }
                        },
                        GetUnitLogData = slotNo =>
                        {
                            Unit unit = UnitManager.Get(slotNo);
                            if (unit == null)
                            {
                                unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                            }

                            var su1 = unit as ScE6000Unit;
                            if (su1 != null)
                            {
                                if (su1.DisplayContents == null) return null;

                                // With flags 0x13, 0x13 & 0x10 = 16, so the formatter shows
                                // "show".
                                return (long)(su1.DisplayContents.Flg & 0x10);
                            }
                            var su2 = unit as ScE6010Unit;
                            if (su2 != null)
                            {
                                if (su2.DisplayContents == null) return null;

                                return (long)(su2.DisplayContents.Flg & 0x10);
                            }
                            var su3 = unit as ScE8000Unit;
                            if (su3 != null)
                            {
                                if (su3.DisplayContents == null) return null;

                                return (long)(su3.DisplayContents.Flg & 0x10);
                            }
                            return null;
                        },
                };
            }
            else if (key == "NowTime")
            {
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = "",//show  or not show
                        GetToShowValueInReport = (value, langName, modelNo) => {
                            // This matches 128, the unshifted value of bit 7.
                            if (value == 128)
                            {
                                return TextTableManager.GetCommonTextUnitLog("show", langName);
                            }
                            else
                            {
                                return TextTableManager.GetCommonTextUnitLog("not show", langName);
                            }
                        },
                        GetUnitLogData = slotNo =>
                        {
                            Unit unit = UnitManager.Get(slotNo);
                            if (unit == null)
                            {
                                unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo);
                            }

                            // Only E8000 units give this bit. E6000 and E6010 units get null even
                            // when their flags are cached.
                            var su = unit as ScE8000Unit;
                            if (su != null)
                            {
                                if (su.DisplayContents == null) return null;

                                // With flags 0x80, the result is 128, which the formatter shows as
                                // "show".
                                return (long)(su.DisplayContents.Flg & 0x80);
                            }
                            return null;
                        },
                };
            }
            else if (key == "BackLightBrightness")
            {
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = null,
                        GetToShowValueInReport = (value, langName, modelNo) => {
                            // The value goes through its string form and short.Parse. A value
                            // outside the short range makes short.Parse throw an OverflowException
                            // instead of showing "Unknown".
                            switch (short.Parse(value.ToString()))
                            {
                                case 20:
                                    // The steps 20, 40, 60, 80 and 100 become levels 1 to 5, which
                                    // are inserted into the localized format text. For example, 60
                                    // is formatted with level 3.
                                    return String.Format(TextTableManager.GetCommonTextUnitLog("BackLightBrightnessLevel", langName), 1);
                                case 40:
                                    return String.Format(TextTableManager.GetCommonTextUnitLog("BackLightBrightnessLevel", langName), 2);
                                case 60:
                                    return String.Format(TextTableManager.GetCommonTextUnitLog("BackLightBrightnessLevel", langName), 3);
                                case 80:
                                    return String.Format(TextTableManager.GetCommonTextUnitLog("BackLightBrightnessLevel", langName), 4);
                                case 100:
                                    return String.Format(TextTableManager.GetCommonTextUnitLog("BackLightBrightnessLevel", langName), 5);
                                default:
                                    break;
                            }
                
                            // Any value that is not an exact step, such as 50 or 0, shows
                            // "Unknown".
                            return TextTableManager.GetCommonTextUnitLog("Unknown", langName);
                        },
                        GetUnitLogData = slotNo =>
                        {
                            ushort brightness;
                            if (!SCUnitDataLink.GetBackLightBrightness(slotNo, out brightness))
                            {
                                return null;
                            }

                            // The ushort is widened to long implicitly, so no explicit cast is
                            // needed here, unlike the byte readers.
                            return brightness;
                        },
                };
            }
            else if (key == "FontColor")
            {
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = null,//0:White 1:black
                        GetToShowValueInReport = (value, langName, modelNo) => {
                            // 0 shows white and any nonzero value shows black.
                            return (value == 0 ? TextTableManager.GetCommonTextUnitLog("FontColorWhite", langName) : TextTableManager.GetCommonTextUnitLog("FontColorBlack", langName) );
                        },
                        GetUnitLogData = slotNo =>
                        {
                            byte fontColor;
                            if (!SCUnitDataLink.GetFontColor(slotNo, out fontColor))
                            {
                                return null;
                            }

                            return (long)fontColor;
                        },
                };
            }
            else if (key == "SusFClimbState") {
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = null,
                        GetUnitLogData = slotNo =>
                        {
                            byte FClimbState = 0;
                            byte RClimbState = 0;
                            // GetSusStat fills a front and a rear state for the selector byte
                            // given: 0 for the Climb keys, 1 for Trail and 2 for Descend.
                            if (!SCUnitDataLink.GetSusStat(slotNo, out FClimbState, out RClimbState, (byte)0))
                            {
                                return null;
                            }

                            // Each front/rear pair makes the same link call. This key keeps the
                            // front state and drops the rear.
                            return (long)(FClimbState);
                        },
                };
            }
            else if (key == "SusRClimbState") {
                return new UnitLogDefinitionItem
                {
                        Key = key,
                        UnitKey = null,
                        GetUnitLogData = slotNo =>
                        {
                            byte FClimbState = 0;
                            byte RClimbState = 0;
                            if (!SCUnitDataLink.GetSusStat(slotNo, out FClimbState, out RClimbState, (byte)0))
                            {
                                return null;
                            }

                            // This makes the same call as SusFClimbState but keeps the rear state.
                            return (long)(RClimbState);
                        },

                };
            }
            else if (key == "SusFTrailState")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        byte FTrailState = 0;
                        byte RTrailState = 0;
                        // Selector 1 serves both Trail keys; this one keeps the front state.
                        if (!SCUnitDataLink.GetSusStat(slotNo, out FTrailState, out RTrailState, (byte)1))
                        {
                            return null;
                        }

                        return (long)(FTrailState);
                    },
                };
            }
            else if (key == "SusRTrailState")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        byte FTrailState = 0;
                        byte RTrailState = 0;
                        if (!SCUnitDataLink.GetSusStat(slotNo, out FTrailState, out RTrailState, (byte)1))
                        {
                            return null;
                        }

                        // This makes the same Trail call but keeps the rear state.
                        return (long)(RTrailState);
                    },
                };
            }
            else if (key == "SusFDescendState")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        byte FDescendState = 0;
                        byte RDescendState = 0;
                        // Selector 2 serves both Descend keys; this one keeps the front state.
                        if (!SCUnitDataLink.GetSusStat(slotNo, out FDescendState, out RDescendState, (byte)2))
                        {
                            return null;
                        }

                        return (long)(FDescendState);
                    },
                };
            }
            else if (key == "SusRDescendState")
            {
                return new UnitLogDefinitionItem
                {
                    Key = key,
                    UnitKey = null,
                    GetUnitLogData = slotNo =>
                    {
                        byte FDescendState = 0;
                        byte RDescendState = 0;
                        if (!SCUnitDataLink.GetSusStat(slotNo, out FDescendState, out RDescendState, (byte)2))
                        {
                            return null;
                        }

                        // This makes the same Descend call but keeps the rear state.
                        return (long)(RDescendState);
                    },
                };
            }

            // Any key not matched above ends here, and the caller gets null rather than an item.
            return null;
        }
    }
}
