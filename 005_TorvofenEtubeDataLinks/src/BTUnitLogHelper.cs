/*
 * Builds definitions for battery log values read over BT: each factory maps a key string to a
 * UnitLogDefinitionItem that pairs a reader delegate with a formatter delegate. The reader takes a
 * slot number and asks EtubeDataLinksMemoryData for one log value of target 1. The formatter turns
 * an int value into report text. An unknown key gives null. The Bte6001 variant builds the same
 * readers and formatters but also attaches per-drive-unit firmware requirements to two of its
 * three items.
 */
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Holds only static factories and keeps no state, since each call builds fresh delegates and
    /// items.
    /// </summary>
    internal static class BTUnitLogHelper
    {
        /// <summary>
        /// BTにて取得できるバッテリーの設定項目値
        /// </summary>
        /// <param name="key">個別設定項目Key</param>
        /// <returns>UnitLogDefinitionItem</returns>
        internal static UnitLogDefinitionItem CreateUnitLogDefinitionItem(string key)
        {
            // Formats with the current culture's group separator and no decimals, so 12345 becomes
            // "12,345" under an English culture and 0 stays "0".
            Func<int, string, string, string> getToShowValueInReport_Cycle = (value, langName, modelNo) => { return string.Format("{0:#,0}", value); };
            Func<byte, long?> getUnitLogData_Cycle = slotNo =>
            {
                // Cycle count is log number 0 of target 1, read as a two-byte value; a null result
                // means the read gave no data and is passed on as null, not as zero.
                var cycle = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 0, 2);
                return cycle.HasValue ? (long?)cycle.Value : null;
            };

            // Remaining capacity prints as plain digits with no group separator, so 200 stays
            // "200".
            Func<int, string, string, string> getToShowValueInReport_Remaining = (value, langName, modelNo) => { return value.ToString(); };
            Func<byte, long?> getUnitLogData_Remaining = slotNo =>
            {
                // Remaining capacity and full charge capacity are log numbers 1 and 2 of the same
                // target, each asked for on its own and read as one byte (0 to 255).
                var rc = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 1, 1);
                return rc.HasValue ? (long?)rc.Value : null;
            };

            Func<int, string, string, string> getToShowValueInReport_Full = (value, langName, modelNo) => { return value.ToString(); };
            // Follows the same rule as the other readers: a read with no data yields null rather
            // than zero, so a missing value stays distinct from a real zero.
            Func<byte, long?> getUnitLogData_Full = slotNo =>
            {
               var fcc = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 2, 1);
                return fcc.HasValue ? (long?)fcc.Value : null;
            };

            // The three reader and formatter pairs above are built on every call, even when the
            // key matches no case. The match is exact and case-sensitive, and a null key falls to
            // default.
            switch (key)
            {
                // Each case pairs its key with the UnitKey, reader and formatter of the same
                // quantity, so swapping a delegate here would show one quantity's value under
                // another's label.
                case "CycleCount":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "CycleCountUnit",
                        GetToShowValueInReport = getToShowValueInReport_Cycle,
                        GetUnitLogData = getUnitLogData_Cycle,
                    };
                case "RemainingCapacity":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "RemainingCapacityUnit",
                        GetToShowValueInReport = getToShowValueInReport_Remaining,
                        GetUnitLogData = getUnitLogData_Remaining,
                    };
                case "FullChargeCapacity":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "FullChargeCapacityUnit",
                        GetToShowValueInReport = getToShowValueInReport_Full,
                        GetUnitLogData = getUnitLogData_Full,
                    };
                // Any other key, including one that differs only in letter case, gives null, so
                // callers must check the result before use.
                default:
                    return null;
            }
        }

        /// <summary>
        /// BTにて取得できるバッテリーの設定項目値(BTE-6001対応版)
        /// </summary>
        /// <param name="key">個別設定項目Key</param>
        /// <returns>UnitLogDefinitionItem</returns>
        internal static UnitLogDefinitionItem CreateUnitLogDefinitionItemBte6001(string key)
        {
            // These readers and formatters read the same log numbers and byte sizes as those in
            // CreateUnitLogDefinitionItem. Only the firmware tables set in the switch below
            // differ.
            Func<int, string, string, string> getToShowValueInReport_Cycle = (value, langName, modelNo) => { return string.Format("{0:#,0}", value); };
            Func<byte, long?> getUnitLogData_Cycle = slotNo =>
            {
                var cycle = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 0, 2);
                return cycle.HasValue ? (long?)cycle.Value : null;
            };

            Func<int, string, string, string> getToShowValueInReport_Remaining = (value, langName, modelNo) => { return value.ToString(); };
            Func<byte, long?> getUnitLogData_Remaining = slotNo =>
            {
                var rc = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 1, 1);
                return rc.HasValue ? (long?)rc.Value : null;
            };

            Func<int, string, string, string> getToShowValueInReport_Full = (value, langName, modelNo) => { return value.ToString(); };
            Func<byte, long?> getUnitLogData_Full = slotNo =>
            {
                var fcc = EtubeDataLinksMemoryData.GetMemoryData(slotNo, 1, 2, 1);
                return fcc.HasValue ? (long?)fcc.Value : null;
            };

            switch (key)
            {
                // duUnitEnableVersion maps a drive unit model name to a FirmwareVersion from
                // CompatibilityConfig. DU-E6010 and DU-E6050 reuse the DU-E6001 requirement, while
                // DU-E6000 has its own.
                case "CycleCount":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "CycleCountUnit",
                        duUnitEnableVersion = new Dictionary<string, FirmwareVersion>()
                        {
                            { "DU-E6000", CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BtItem },
                            { "DU-E6001", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                            { "DU-E6010", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                            { "DU-E6050", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                        },
                        GetToShowValueInReport = getToShowValueInReport_Cycle,
                        GetUnitLogData = getUnitLogData_Cycle,
                    };
                // Remaining capacity sets no duUnitEnableVersion, unlike the other two items, so
                // it keeps the property's default in this variant.
                case "RemainingCapacity":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "RemainingCapacityUnit",
                        GetToShowValueInReport = getToShowValueInReport_Remaining,
                        GetUnitLogData = getUnitLogData_Remaining,
                    };
                // Full charge capacity gets the same four-entry table as cycle count, built as a
                // separate dictionary on each call, so changing one item's table leaves the other
                // unchanged.
                case "FullChargeCapacity":
                    return new UnitLogDefinitionItem()
                    {
                        Key = key,
                        UnitKey = "FullChargeCapacityUnit",
                        duUnitEnableVersion = new Dictionary<string, FirmwareVersion>()
                        {
                            { "DU-E6000", CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BtItem },
                            { "DU-E6001", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                            { "DU-E6010", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                            { "DU-E6050", CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem },
                        },
                        GetToShowValueInReport = getToShowValueInReport_Full,
                        GetUnitLogData = getUnitLogData_Full,
                    };
                // As in the other factory, an unmatched or null key returns null.
                default:
                    return null;
            }
        }
    }
}
