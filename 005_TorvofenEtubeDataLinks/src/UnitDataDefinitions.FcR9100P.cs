/*
 * Builds the data-item definitions for the FcR9100PUnit. Each UnitDataDefinitionItem pairs a
 * category string from UnitDataCategories and an item name with a GetUnitData delegate, which
 * computes the value, usually from the unit passed in, only when a caller invokes it. Separate
 * builders produce the common-setting, unit-info, power-meter setting, use-history and
 * failure-history items. CreateFcR9100PUnitDataDefinition then assembles some of them into lists
 * keyed by acquisition event. Many delegates read the static IcType when they run rather than when
 * they are built, so the same definitions give different channels, serial numbers or null
 * depending on which IC is selected at read time.
 */
using System;
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Environments;

using FcR9100PUnit_IcType = Torvofen.EtubeDataLinks.FcR9100PUnit.IcType;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニット接続情報定義を提供する機能を表現します。
    /// </summary>
    public static partial class UnitDataDefinitions
    {
        #region 実装

        #region 周辺機器
        /// <summary>
        ///  周辺機器の共通設定情報定義を作成します。
        /// </summary>
        /// <returns>周辺機器の共通設定情報定義を作成します。</returns>
        public static IEnumerable<UnitDataDefinitionItem> CreateFcR9100PUnitDataDefinitionCommonSetting()
        {
            // Items are appended in a fixed order and returned as this list, so enumeration yields
            // them in insertion order. No delegate runs while the list is built; each runs only
            // when GetUnitData is invoked.
            var result = new List<UnitDataDefinitionItem>();

            // The timestamp is taken in UTC when the delegate runs, not when the definition is
            // created. In a .NET custom format string, '/' and ':' are replaced by the current
            // culture's date and time separators, so the text can differ between cultures.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.OutputDateTime,
                GetUnitData = (unit) => DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss")
            });

            // The unit argument is ignored; the value comes only from TerminalInfo.Get() at call
            // time.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.TerminalInfo,
                GetUnitData = (unit) => TerminalInfo.Get(),
            });

            // Returns the integer 9 for every unit, whatever the unit's state.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.PCInterface,
                GetUnitData = (unit) => 9,
            });

            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.EtubeProjectVersion,
                GetUnitData = (unit) => System.Windows.Forms.Application.ProductVersion.ReplaceRegex(@"\.\d+$", string.Empty),
            });

            // These three firmware-version items differ only in the DfuFileType they pass. None of
            // them uses the unit argument, so each result depends only on what
            // GetUnitFirmwareVerForType reports for that file type.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.BootLoaderVersion,
                GetUnitData = (unit) => GetUnitFirmwareVerForType(DfuFileType.BootLoaderHex),
            });

            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.SoftDeviceVersion,
                GetUnitData = (unit) => GetUnitFirmwareVerForType(DfuFileType.SdHex),
            });

            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.ApplicationVersion,
                GetUnitData = (unit) => GetUnitFirmwareVerForType(DfuFileType.AppHex),
            });

            // This common-setting list is public and is not added to either list that
            // CreateFcR9100PUnitDataDefinition builds below.
            return result;
        }
        #endregion
        #region ユニット情報の定義を作成します。
        /// <summary>
        ///  ユニット情報の定義を作成します。
        /// </summary>
        /// <returns>ユニット情報の定義を作成します。</returns>
        private static IEnumerable<UnitDataDefinitionItem> CreateFcR9100PUnitDataDefinitionInfo()
        {
            // Three of these four unit-information items depend on the static IcType, which is
            // read each time a delegate runs.
            var result = new List<UnitDataDefinitionItem>();
            // Serial number of the IC currently selected by IcType.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.ProductionSerialNo,
                GetUnitData = unit => GetProductionSerialNo(unit, IcType),
            });
            // Crank position is returned as a string: "0" when IcType is Ic1 and "1" for any other
            // value.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.CrankPosition,
                GetUnitData = (unit) => (IcType == FcR9100PUnit_IcType.Ic1 ? "0" : "1"),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.ProductionSerialNoOther,
                GetUnitData = (unit) =>
                {
                    // Picks the opposite IC. Ic1 gives Ic2, and every other value, Ic2 included,
                    // gives Ic1, so this reports the serial number of the IC that is not currently
                    // selected.
                    var targetIc = (IcType == FcR9100PUnit_IcType.Ic1 ? FcR9100PUnit_IcType.Ic2 : FcR9100PUnit_IcType.Ic1);
                    return GetProductionSerialNo(unit, targetIc);
                },
            });
            // Firmware version depends only on the unit, not on IcType.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.FirmwareVersion,
                GetUnitData = (unit) => GetFwVersion(unit),
            });
            return result;
        }
        #endregion
        #region 設定情報の定義を作成します。
        /// <summary>
        ///  設定情報の定義を作成します。
        /// </summary>
        /// <returns>設定情報の定義を作成します。</returns>
        private static IEnumerable<UnitDataDefinitionItem> CreateFcR9100PUnitDataDefinitionSetting()
        {
            // Power-meter settings come in two parts: twelve correction coefficients in three
            // groups of four (K11-K14, K21-K24, K31-K34), then four zero-offset items. The
            // coefficient items do not look at IcType, so both ICs request the same coefficient
            // types.
            var result = new List<UnitDataDefinitionItem>();

            //パワーメータ
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK11,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK11),
            });
            // Each coefficient item passes its own CorrectionType to GetUnitDataCorrCoef; the name
            // and the type always carry the same suffix.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK12,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK12),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK13,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK13),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK14,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK14),
            });
            // Second group, K21 to K24, with the same pattern.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK21,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK21),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK22,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK22),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK23,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK23),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK24,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK24),
            });
            // Third group, K31 to K34, with the same pattern.
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK31,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK31),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK32,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK32),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK33,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK33),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CorrCoefK34,
                GetUnitData = (unit) => GetUnitDataCorrCoef(unit, FcR9100PUnit.CorrectionType.CorrCoefK34),
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CalibCh1,
                GetUnitData = (unit) =>
                {
                    // The three calibration channels and the temperature item map to different
                    // ZeroOffsetType values per IC. With Ic1, Ch1, Ch2 and Ch3 read XDir, YDir and
                    // ZDir. With any other IcType they read LeftXDir, RightXDir and LeftYDir, in
                    // that order.
                    var type = ((IcType == FcR9100PUnit_IcType.Ic1) ? FcR9100PUnit.ZeroOffsetType.XDir : FcR9100PUnit.ZeroOffsetType.LeftXDir);
                    return GetUnitDataZeroOffsetCh(unit, type);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CalibCh2,
                GetUnitData = (unit) =>
                {
                    // Ch2 follows the same per-IC choice: YDir for Ic1, otherwise RightXDir.
                    var type = ((IcType == FcR9100PUnit_IcType.Ic1) ? FcR9100PUnit.ZeroOffsetType.YDir : FcR9100PUnit.ZeroOffsetType.RightXDir);
                    return GetUnitDataZeroOffsetCh(unit, type);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.CalibCh3,
                GetUnitData = (unit) =>
                {
                    // Ch3 follows the same per-IC choice: ZDir for Ic1, otherwise LeftYDir.
                    var type = ((IcType == FcR9100PUnit_IcType.Ic1) ? FcR9100PUnit.ZeroOffsetType.ZDir : FcR9100PUnit.ZeroOffsetType.LeftYDir);
                    return GetUnitDataZeroOffsetCh(unit, type);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.Setting,
                Name = UnitDataItemNames.Setting.PowerMeter.calib_temp,
                GetUnitData = (unit) =>
                {
                    // The temperature offset uses TEMP1 for Ic1 and TEMP2 otherwise. The item name
                    // calib_temp is used as it stands in UnitDataItemNames.
                    var type = ((IcType == FcR9100PUnit_IcType.Ic1) ? FcR9100PUnit.ZeroOffsetType.TEMP1 : FcR9100PUnit.ZeroOffsetType.TEMP2);
                    return GetUnitDataZeroOffsetCh(unit, type);
                }
            });

            return result;
        }
        #endregion
        #region 使用履歴情報の定義を作成します。
        /// <summary>
        /// 使用履歴情報の定義を作成します。
        /// </summary>
        /// <returns>使用履歴情報の定義を作成します。</returns>
        private static IEnumerable<UnitDataDefinitionItem> CreateFcR9100PUnitDataDefinitionUseHistory()
        {
            // Each use-history item reads a count from EtubeDataLinksMemoryData by the unit's
            // SlotNo, passing two fixed numbers per item. The second number is 3 for every item
            // here.
            var result = new List<UnitDataDefinitionItem>();
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.ResetCount,
                GetUnitData = unit =>
                {
                    // Returning null skips the memory read entirely. The check sits inside every
                    // delegate because IcType is read when the delegate runs, not when the list is
                    // built.
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 0, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.Battery.LowVoltage1Count,
                GetUnitData = unit =>
                {
                    // Same rule as above: no value is produced while Ic2 is selected.
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 2, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 15, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.ChargeCount,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 47, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.BtLedTotalLightTime,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 58, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.ChargeLedTotalLightTime,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 59, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.PowerMeter.CalibrationCount,
                GetUnitData = unit
                    =>
                {
                    // Calibration count follows the same Ic2-null rule as the items before it.
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 60, 3);
                }
            });

            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.PowerMeter.Sub1ResetCount,
                GetUnitData = unit
                    =>
                {
                    // Sub1ResetCount inverts the check and returns null when IcType is Ic1. That
                    // makes it the only use-history item that yields a value when IcType is not
                    // Ic1, and it is null whenever the other items here yield values.
                    if (FcR9100PUnit_IcType.Ic1 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 61, 3);
                }
            });

            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.PowerMeter.Sub2ResetCount,
                GetUnitData = unit
                    =>
                {
                    // Sub2ResetCount goes back to the usual rule and is null for Ic2.
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, 62, 3);
                    }
            });
            return result;
        }
        #endregion
        #region 障害履歴情報の定義を作成します。
        /// <summary>
        /// 障害履歴情報の定義を作成します。
        /// </summary>
        /// <returns>障害履歴情報の定義を作成します。</returns>
        private static IEnumerable<UnitDataDefinitionItem> CreateFcR9100PUnitDataDefinitionFailureHistory()
        {
            // Failure-history items follow the same rule as use history: each returns null when
            // IcType is Ic2 and otherwise reads by the unit's SlotNo.
            var result = new List<UnitDataDefinitionItem>();
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.DTC,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    // DTC goes through GetDtcFromFailureHistoryData with only the slot number. The
                    // counts below call GetFailureHistoryDataWithCount with two fixed numbers
                    // each, the second always being 3.
                    return GetDtcFromFailureHistoryData(unit.SlotNo);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetFailureHistoryDataWithCount(unit.SlotNo, 2, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.AntComFailCount,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetFailureHistoryDataWithCount(unit.SlotNo, 6, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.PowerMeter.StrainSensorCount,
                GetUnitData = unit =>
                {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetFailureHistoryDataWithCount(unit.SlotNo, 48, 3);
                }
            });
            result.Add(new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.PowerMeter.OutOfTempCount,
                GetUnitData = unit
                => {
                    if (FcR9100PUnit_IcType.Ic2 == IcType) { return null; }
                    return EtubeDataLinksMemoryData.GetFailureHistoryDataWithCount(unit.SlotNo, 49, 3);
                }
            });
            return result;
        }
        #endregion
        #region ユニットデータ定義を作成します。
        /// <summary>
        ///  取得イベントごとのユニットデータ定義を作成します。
        /// </summary>
        /// <returns>取得イベントごとのユニットデータ定義。</returns>
        [UnitDataDefinition(Units = new[] { typeof(FcR9100PUnit), })]
        private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFcR9100PUnitDataDefinition()
        {
            // Builds one item list per acquisition event. Which items are read therefore depends
            // on the event that triggered the acquisition.
            var result = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
            var items = new List<UnitDataDefinitionItem>();
            // A completed connection gets info, settings, use history and failure history, in that
            // order.
            items.AddRange(CreateFcR9100PUnitDataDefinitionInfo());
            items.AddRange(CreateFcR9100PUnitDataDefinitionSetting());
            items.AddRange(CreateFcR9100PUnitDataDefinitionUseHistory());
            items.AddRange(CreateFcR9100PUnitDataDefinitionFailureHistory());
            result[UnitDataAcquisitionEvent.PowerMeterConnectionCompleted] = items;
            // A fresh list is needed here. Appending to the previous one would also change the
            // list already stored under PowerMeterConnectionCompleted. Because the builders are
            // called again, this list holds new item instances rather than shared ones.
            items = new List<UnitDataDefinitionItem>();
            items.AddRange(CreateFcR9100PUnitDataDefinitionInfo());
            items.AddRange(CreateFcR9100PUnitDataDefinitionSetting());
            // After a firmware update or a zero offset, only info and settings are read. The key
            // is the bitwise OR of the two events, stored as a single entry. Whether a lookup by
            // one of these events alone finds it depends on how callers compare the keys.
            result[UnitDataAcquisitionEvent.PowerMeterFirmwareUpdated | UnitDataAcquisitionEvent.PowerMeterZeroOffset] = items;
            // The dictionary returned always has exactly these two entries.
            return result;
        }
        #endregion
        #endregion
    }
}
