/*
 * Reads log and backup values from a connected unit through the unit's definition items, one value
 * per definition. The definitions are first filtered by firmware version and bike type. GetUnitLog
 * also filters SC units by the version of an accompanying DU. It splits the ShiftSpeedSw value
 * into two items and can throw UnitLogTimeoutException on a timed-out read. GetBackup picks a
 * backup definition set by the unit's concrete type and applies the same basic filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView
{
    public static class UnitLogUtility
    {
        public static IEnumerable<UnitLogDataItem> GetUnitLog(Unit targetUnit, string langName, Unit duUnit)
        {
            // Without the flag, failed reads never throw and always become placeholder items.
            return GetUnitLog(targetUnit, langName, duUnit, false);
        }

        public static IEnumerable<UnitLogDataItem> GetUnitLog(Unit targetUnit, string langName, Unit duUnit, bool exceptionFlg)
        {
            List<UnitLogDataItem> ret_val = new List<UnitLogDataItem>();
            EtubeDataLinksMain e = EtubeDataLinksMain.Instance;

            foreach (UnitLogDefinitionItem r in targetUnit.UnitSpec.UnitLogDefinitions)
            {
                // Skips a definition when the unit's firmware is older than the version that
                // enables it; a null version enables it for all.
                if (!(r.LogEnableVersion != null && targetUnit.Version.CompareTo(r.LogEnableVersion) < 0))
                {
                    // Skips a definition when it lists bike types and the current bike type is not
                    // among them.
                    if (!(r.LogEnableBikeType != null && !r.LogEnableBikeType.Contains(ApplicationCommons.CurrentBikeType.BikeType.ToString())))
                    {
                        var y = duUnit;
                        // For an SC target with a DU given, the log also needs a minimum DU
                        // version. That version is looked up by the DU's model number first, then
                        // the general fallback. If neither exists, the definition is kept.
                        if (y != null && targetUnit.UnitSpec.Category == UnitCategory.SC)
                        {
                            // 取得できなかった時はその他のバージョンを適用する
                            FirmwareVersion ve = null;
                            bool version_found = false;
                            if (r.duUnitEnableVersion != null)
                            {
                                version_found = r.duUnitEnableVersion.TryGetValue(duUnit.UnitSpec.ModelNo, out ve);
                            }
                            if (!version_found && r.duUnitOtherEnableVersion != null)
                            {
                                ve = r.duUnitOtherEnableVersion;
                                version_found = true;
                            }
                            if (version_found && duUnit.Version.CompareTo(ve) < 0)
                            {
                                continue;

                            }
                        }


                        // The timeout flag is cleared before each read, so a later check reflects
                        // only this read.
                        EtubeDataLinksMain.Instance.ClearUnitCommandTimeoutOccurred();

                        long? un = r.GetUnitLogData(targetUnit.SlotNo);
                        if (!un.HasValue)
                        {
                            // In exception mode a read that failed through a timeout aborts the
                            // whole call, and items gathered so far are lost. Other failures still
                            // give a placeholder.
                            if (exceptionFlg)
                            {
                                if (EtubeDataLinksMain.Instance.UnitCommandTimeoutOccurred)
                                {
                                    throw new UnitLogTimeoutException();
                                }
                            }

                            // A failed read still adds an item, shown as "-" and marked as an
                            // error, so each kept definition yields an entry.
                            ret_val.Add(new UnitLogDataItem()
                            {
                                Name = r.Key,
                                GetToShowValueInReport = (a, b, c) => { return "-"; },
                                IsError = true
                            });
                        }
                        else
                        {
                            var nu1 = un;
                            // The switch value carries two fields: the low two bits form
                            // ShiftSpeedSw. For raw 14 (binary 1110), ShiftSpeedSw is 2.
                            if (r.Key == "ShiftSpeedSw") nu1 = nu1 & 0x03;
                            ret_val.Add(new UnitLogDataItem()
                            {
                                Name = r.Key,
                                Value = (int)nu1.Value,
                                Unit = r.UnitKey,
                                GetToShowValueInReport = r.GetToShowValueInReport,
                                IsError = false
                            });
                        }
                        // A second item is added for bits 2 and 3, left unshifted. For raw 14 it
                        // holds 12, not 3, and it gets the same unit key and formatter.
                        if (r.Key == "ShiftSpeedSw")
                        {
                            if (!un.HasValue)
                            {
                                ret_val.Add(new UnitLogDataItem()
                                {
                                    Name = "ShiftSpeedSw2",
                                    GetToShowValueInReport = (a, b, c) => { return "-"; },
                                    IsError = true
                                });
                            }
                            else
                            {
                                ret_val.Add(new UnitLogDataItem()
                                {
                                    Name = "ShiftSpeedSw2",
                                    Value = (int)(un & 12),
                                    Unit = r.UnitKey,
                                    GetToShowValueInReport = r.GetToShowValueInReport,
                                    IsError = false
                                });
                            }
                        }
                    }
                }
            }

            return ret_val;
        }

        /// <summary>
        /// Unlike GetUnitLog, this does no DU version check, clears no timeout flag and never
        /// throws on a failed read.
        /// </summary>
        public static IEnumerable<UnitLogDataItem> GetBackup(Unit targetUnit, string langName)
        {
            List<UnitLogDataItem> ret_val = new List<UnitLogDataItem>();
            EtubeDataLinksMain e = EtubeDataLinksMain.Instance;
            IEnumerable<UnitLogDefinitionItem> t = null;

            ScE6000Unit u0 = targetUnit as ScE6000Unit;
            ScE6010Unit u1 = targetUnit as ScE6010Unit;
            ScE8000Unit u2 = targetUnit as ScE8000Unit;
            // These tests are not exclusive, so a later match replaces an earlier one; any other
            // unit type leaves the set null.
            if (u0 != null) t = ScE6000Unit.BackupDefinitions;
            if (u1 != null) t = ScE6010Unit.BackupDefinitions;
            if (u2 != null) t = ScE8000Unit.BackupDefinitions;

            // Unit types without backup definitions give an empty list.
            if (t == null) return ret_val;

            foreach (UnitLogDefinitionItem r in t)
            {
                if (!(r.LogEnableVersion != null && targetUnit.Version.CompareTo(r.LogEnableVersion) < 0))
                {
                    if (!(r.LogEnableBikeType != null && !r.LogEnableBikeType.Contains(ApplicationCommons.CurrentBikeType.BikeType.ToString())))
                    {
                        long? un = r.GetUnitLogData(targetUnit.SlotNo);
                        if (!un.HasValue)
                        {
                            ret_val.Add(new UnitLogDataItem()
                            {
                                Name = r.Key,
                                GetToShowValueInReport = (a, b, c) => { return "-"; },
                                IsError = true
                            });
                        }
                        else
                        {
                            ret_val.Add(new UnitLogDataItem()
                            {
                                Name = r.Key,
                                Value = (int)un.Value,
                                Unit = r.UnitKey,
                                GetToShowValueInReport = r.GetToShowValueInReport,
                                IsError = false
                            });
                        }
                    }
                }
            }

            return ret_val;
        }
    }

    /// <summary>
    /// Thrown by GetUnitLog, only in exception mode, when a read fails after a unit command
    /// timeout.
    /// </summary>
    public class UnitLogTimeoutException : Exception
    {
        public UnitLogTimeoutException() { }
    }
}
