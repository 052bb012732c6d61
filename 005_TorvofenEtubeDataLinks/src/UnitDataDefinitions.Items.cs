using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Environments;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットデータ定義アイテムの一覧と、ユニット種別ごとの定義テーブルです。
    /// </summary>
    public static partial class UnitDataDefinitions
    {
        #region 項目名の対応表

        /// <summary>
        /// ログ定義のキーと設定情報(1桁目)の項目名の対応表です。(DUのみ)
        /// </summary>
        private static readonly Dictionary<string, string> setting1Names = new Dictionary<string, string>
        {
            { DULogItemKey.TireCircumference, UnitDataItemNames.Setting1.TyreCircumference },
            { DULogItemKey.MountingAngle, UnitDataItemNames.Setting1.DriveUnitInstallationAngle },
            { DULogItemKey.FrontTeeth, UnitDataItemNames.Setting1.NumberOfFrontGearTeeth },
            { DULogItemKey.RearPowerType, UnitDataItemNames.Setting1.GearShiftingType },
            { DULogItemKey.RearForm, UnitDataItemNames.Setting1.Method },
            { DULogItemKey.MaxGear, UnitDataItemNames.Setting1.MaximumNumberOfGears },
            { DULogItemKey.RearTeeth, UnitDataItemNames.Setting1.NumberOfRearGearTeeth },
            { DULogItemKey.RearTeethPattern, UnitDataItemNames.Setting1.RearTeethPattern },
            { DULogItemKey.DestinationFactory, UnitDataItemNames.Setting1.DestinationFactory },
            { DULogItemKey.DestinationOem, UnitDataItemNames.Setting1.DestinationOem },
            { DULogItemKey.LightingTime, UnitDataItemNames.Setting1.LightingTime },
        };

        /// <summary>
        /// ログ定義のキーと設定情報(2桁目)の項目名の対応表です。
        /// </summary>
        private static readonly Dictionary<string, string> setting2Names = new Dictionary<string, string>
        {
            // DU
            { DULogItemKey.Lamp, UnitDataItemNames.Setting2.LightConnection },
            { DULogItemKey.WalkAssistPower, UnitDataItemNames.Setting2.WalkPower },
            { DULogItemKey.StartMode, UnitDataItemNames.Setting2.StartMode },
            { DULogItemKey.AssistPattern, UnitDataItemNames.Setting2.AssistPattern },
            { DULogItemKey.RidingCharacteristic, UnitDataItemNames.Setting2.RidingCharacteristic },
            { DULogItemKey.AssistModeBoostRatio, UnitDataItemNames.Setting2.AssistModeBoostRatio },
            { DULogItemKey.AssistModeBoostTorque, UnitDataItemNames.Setting2.AssistModeBoostTorque },
            { DULogItemKey.AssistModeBoostPowerLimit, UnitDataItemNames.Setting2.AssistModeBoostPowerLimit },
            { DULogItemKey.AssistModeTrailRatio, UnitDataItemNames.Setting2.AssistModeTrailRatio },
            { DULogItemKey.AssistModeTrailTorque, UnitDataItemNames.Setting2.AssistModeTrailTorque },
            { DULogItemKey.AssistModeTrailPowerLimit, UnitDataItemNames.Setting2.AssistModeTrailPowerLimit },
            { DULogItemKey.AssistModeEcoRatio, UnitDataItemNames.Setting2.AssistModeEcoRatio },
            { DULogItemKey.AssistModeEcoTorque, UnitDataItemNames.Setting2.AssistModeEcoTorque },
            { DULogItemKey.AssistModeEcoPowerLimit, UnitDataItemNames.Setting2.AssistModeEcoPowerLimit },
            { DULogItemKey.AutoGearChangeMode, UnitDataItemNames.Setting2.AutoMode },
            { DULogItemKey.AutoGearChangeAdjust, UnitDataItemNames.Setting2.AutoSetting },
            { DULogItemKey.ShiftNumberLimit, UnitDataItemNames.Setting2.MultiShiftSetting.NumberLimit },
            // SCのバックアップ(ユーザーセッティング)
            { DULogItemKey.TireCircumference, UnitDataItemNames.Setting2.TyreCircumference },
            { DULogItemKey.MountingAngle, UnitDataItemNames.Setting2.DriveUnitInstallationAngle },
            { DULogItemKey.FrontTeeth, UnitDataItemNames.Setting2.FrontTeeth },
            { DULogItemKey.RearPowerType, UnitDataItemNames.Setting2.RearPowerType },
            { DULogItemKey.RearForm, UnitDataItemNames.Setting2.RearForm },
            { DULogItemKey.MaxGear, UnitDataItemNames.Setting2.MaxGear },
            { DULogItemKey.RearTeeth, UnitDataItemNames.Setting2.RearTeeth },
            { DULogItemKey.RearTeethPattern, UnitDataItemNames.Setting2.RearTeethPattern },
            // SC
            { SCLogItemKey.DistanceUnit, UnitDataItemNames.Setting2.DisplayUnits },
            { SCLogItemKey.BackLight, UnitDataItemNames.Setting2.BacklightSetting },
            { SCLogItemKey.Beep, UnitDataItemNames.Setting2.BeepSetting },
            { SCLogItemKey.Language, UnitDataItemNames.Setting2.DisplayLanguage },
            { SCLogItemKey.DisplayTime, UnitDataItemNames.Setting2.DisplayTime },
            { SCLogItemKey.BackLightBrightness, UnitDataItemNames.Setting2.BacklightBrightness },
            { SCLogItemKey.FontColor, UnitDataItemNames.Setting2.FontColor },
            { SCLogItemKey.DrivingTime, UnitDataItemNames.Setting2.DisplaySettings.TravelingTime },
            { SCLogItemKey.AverageVelocity, UnitDataItemNames.Setting2.DisplaySettings.AverageSpeed },
            { SCLogItemKey.MaximumVelocity, UnitDataItemNames.Setting2.DisplaySettings.MaximumSpeed },
            { SCLogItemKey.RangeOverview, UnitDataItemNames.Setting2.DisplaySettings.RangeOverview },
            { SCLogItemKey.Cadence, UnitDataItemNames.Setting2.DisplaySettings.Cadence },
            { SCLogItemKey.Nowtime, UnitDataItemNames.Setting2.DisplaySettings.Nowtime },
            // RD/FD
            { RDLogItemKey.AdjustLevel, UnitDataItemNames.Setting2.AdjustSetting.AdjustLevel },
            { RDLogItemKey.ShiftSpeedSw, UnitDataItemNames.Setting2.MultiShiftSetting.SpeedSw },
            { RDLogItemKey.ShiftSpeed, UnitDataItemNames.Setting2.MultiShiftSetting.Speed },
            { RDLogItemKey.SynchroCs, UnitDataItemNames.Setting2.SynchroMap.Cs },
            { RDLogItemKey.SynchroGearPosFd1Okrd, UnitDataItemNames.Setting2.SynchroMap.GearPosFd1Okrd },
            { RDLogItemKey.SynchroGearPosFd1Sub, UnitDataItemNames.Setting2.SynchroMap.GearPosFd1Sub },
            { RDLogItemKey.SynchroGearPosFd2Okrd, UnitDataItemNames.Setting2.SynchroMap.GearPosFd2Okrd },
            { RDLogItemKey.SynchroGearPosFd2Sub, UnitDataItemNames.Setting2.SynchroMap.GearPosFd2Sub },
            { FDLogItemKey.SynchroFc, UnitDataItemNames.Setting2.SynchroMap.Fc },
            { FDLogItemKey.SynchroShiftInterval, UnitDataItemNames.Setting2.SynchroMap.ShiftInterval },
            { FDLogItemKey.Synchro1Fd1UpRd, UnitDataItemNames.Setting2.SynchroMap.S1P1Rd },
            { FDLogItemKey.Synchro1Fd1UpTarget, UnitDataItemNames.Setting2.SynchroMap.S1P1Target },
            { FDLogItemKey.Synchro1Fd2DownRd, UnitDataItemNames.Setting2.SynchroMap.S1P2Rd },
            { FDLogItemKey.Synchro1Fd2DownTarget, UnitDataItemNames.Setting2.SynchroMap.S1P2Target },
            { FDLogItemKey.Synchro1Fd2UpRd, UnitDataItemNames.Setting2.SynchroMap.S1P3Rd },
            { FDLogItemKey.Synchro1Fd2UpTarget, UnitDataItemNames.Setting2.SynchroMap.S1P3Target },
            { FDLogItemKey.Synchro1Fd3DownRd, UnitDataItemNames.Setting2.SynchroMap.S1P4Rd },
            { FDLogItemKey.Synchro1Fd3DownTarget, UnitDataItemNames.Setting2.SynchroMap.S1P4Target },
            { FDLogItemKey.Synchro2Fd1UpRd, UnitDataItemNames.Setting2.SynchroMap.S2P1Rd },
            { FDLogItemKey.Synchro2Fd1UpTarget, UnitDataItemNames.Setting2.SynchroMap.S2P1Target },
            { FDLogItemKey.Synchro2Fd2DownRd, UnitDataItemNames.Setting2.SynchroMap.S2P2Rd },
            { FDLogItemKey.Synchro2Fd2DownTarget, UnitDataItemNames.Setting2.SynchroMap.S2P2Target },
            { FDLogItemKey.Synchro2Fd2UpRd, UnitDataItemNames.Setting2.SynchroMap.S2P3Rd },
            { FDLogItemKey.Synchro2Fd2UpTarget, UnitDataItemNames.Setting2.SynchroMap.S2P3Target },
            { FDLogItemKey.Synchro2Fd3DownRd, UnitDataItemNames.Setting2.SynchroMap.S2P4Rd },
            { FDLogItemKey.Synchro2Fd3DownTarget, UnitDataItemNames.Setting2.SynchroMap.S2P4Target },
            // ST/SW
            { StLogItemKey.SwitchX, UnitDataItemNames.Setting2.ShiftingSwitch.SwitchX },
            { StLogItemKey.SwitchY, UnitDataItemNames.Setting2.ShiftingSwitch.SwitchY },
            { StLogItemKey.SwitchA, UnitDataItemNames.Setting2.ShiftingSwitch.SwitchA },
            { StLogItemKey.SwitchSc, UnitDataItemNames.Setting2.ShiftingSwitch.SwitchSc },
            { StLogItemKey.SwitchSp, UnitDataItemNames.Setting2.ShiftingSwitch.SwitchSp },
            // サスペンション(キーと項目名は同じ文字列)
            { SusLogItemKey.SusType, UnitDataItemNames.Setting2.SusType },
            { SusLogItemKey.SusPos1Front, UnitDataItemNames.Setting2.SusSw.Pos1Front },
            { SusLogItemKey.SusPos1Rear, UnitDataItemNames.Setting2.SusSw.Pos1Rear },
            { SusLogItemKey.SusPos1Ctd, UnitDataItemNames.Setting2.SusSw.Pos1Ctd },
            { SusLogItemKey.SusPos2Front, UnitDataItemNames.Setting2.SusSw.Pos2Front },
            { SusLogItemKey.SusPos2Rear, UnitDataItemNames.Setting2.SusSw.Pos2Rear },
            { SusLogItemKey.SusPos2Ctd, UnitDataItemNames.Setting2.SusSw.Pos2Ctd },
            { SusLogItemKey.SusPos3Front, UnitDataItemNames.Setting2.SusSw.Pos3Front },
            { SusLogItemKey.SusPos3Rear, UnitDataItemNames.Setting2.SusSw.Pos3Rear },
            { SusLogItemKey.SusPos3Ctd, UnitDataItemNames.Setting2.SusSw.Pos3Ctd },
        };

        /// <summary>
        /// ログ定義のキーと使用履歴情報の項目名の対応表です。
        /// </summary>
        private static readonly Dictionary<string, string> useHistoryNames = new Dictionary<string, string>
        {
            { DULogItemKey.TotalDistance, UnitDataItemNames.UseHistory.TravelingInformation.TotalDistance },
            { BTLogItemKey.CycleCount, UnitDataItemNames.UseHistory.Battery.CycleCount },
            { BTLogItemKey.RemainingCapacity, UnitDataItemNames.UseHistory.Battery.BatteryRemainingCapacity },
        };

        /// <summary>
        /// 使用履歴の記録番号です。(PCA_HIST_USE_GET)
        /// </summary>
        private static readonly Dictionary<string, byte> useHistoryNumbers = new Dictionary<string, byte>
        {
            { UnitDataItemNames.UseHistory.ResetCount, 0 },
            { UnitDataItemNames.UseHistory.Battery.SOC0Count, 1 },
            { UnitDataItemNames.UseHistory.Battery.LowVoltage1Count, 2 },
            { UnitDataItemNames.UseHistory.Battery.LowVoltage2Count, 3 },
            { UnitDataItemNames.UseHistory.Battery.HighVoltageCount, 4 },
            { UnitDataItemNames.UseHistory.UnitRegistHist, 5 },
            { UnitDataItemNames.UseHistory.GearShift.ShiftCount, 7 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCount, 8 },
            { UnitDataItemNames.UseHistory.GearShift.AdjustCont, 9 },
            { UnitDataItemNames.UseHistory.GearShift.Adjust2Cont, 10 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftSetCount, 11 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftSet2Count, 52 },
            // 12は総走行距離(DUUnitLogHelper.CreateItemTotalDistanceFromUseHistory)
            { UnitDataItemNames.UseHistory.GearShift.TrimCount, 13 },
            { UnitDataItemNames.UseHistory.GearShift.SaverResetCount, 14 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX, 15 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchY, 16 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchZ, 17 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX2, 18 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchY2, 19 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.AdjShort, 20 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong1, 21 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong2, 22 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSp, 23 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSc, 24 },
            { UnitDataItemNames.UseHistory.SwitchPressCount.AdjLed, 25 },
            { UnitDataItemNames.UseHistory.SWPressCount.PowerSW, 26 },
            { UnitDataItemNames.UseHistory.SWPressCount.LampSW, 27 },
            { UnitDataItemNames.UseHistory.Display.DisplayLighting, 28 },
            { UnitDataItemNames.UseHistory.Display.DisplayLightingCount, 29 },
            { UnitDataItemNames.UseHistory.Display.BacklightLighting, 30 },
            // 31は最終変速日時(5バイト、GetBackupDateTimeUseHistoryData)
            { UnitDataItemNames.UseHistory.TravelingInformation.TravelingTime, 32 },
            { UnitDataItemNames.UseHistory.TravelingInformation.Mileage, 33 },
            { UnitDataItemNames.UseHistory.TravelingInformation.AverageSpeed, 34 },
            { UnitDataItemNames.UseHistory.TravelingInformation.MaximumSpeed, 35 },
            { UnitDataItemNames.UseHistory.SusSw.LockoutCount, 36 },
            { UnitDataItemNames.UseHistory.SusSw.UnlockCount, 37 },
            { UnitDataItemNames.UseHistory.SusSw.MidCount, 38 },
            { UnitDataItemNames.UseHistory.SusSw.Pos1Count, 39 },
            { UnitDataItemNames.UseHistory.SusSw.Pos2Count, 40 },
            { UnitDataItemNames.UseHistory.SusSw.Pos3Count, 41 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw2Stage, 42 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw3Stage, 43 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw4Stage, 44 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw2Stage, 45 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw3Stage, 46 },
            { UnitDataItemNames.UseHistory.ChargeCount, 47 },
            { UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw4Stage, 48 },
            { UnitDataItemNames.UseHistory.Battery.StateOfCharge, 49 },
            { UnitDataItemNames.UseHistory.Battery.MaximumTemperature, 50 },
            { UnitDataItemNames.UseHistory.Battery.MinimumTemperature, 51 },
            { UnitDataItemNames.UseHistory.AdjLedTotalLightTime, 53 },
            { UnitDataItemNames.UseHistory.BtLedTotalLightTime, 58 },
            { UnitDataItemNames.UseHistory.ChargeLedTotalLightTime, 59 },
        };

        /// <summary>
        /// 障害履歴の記録番号です。(PCA_HIST_ERR_GET、0と1はDTC)
        /// </summary>
        private static readonly Dictionary<string, byte> failureHistoryNumbers = new Dictionary<string, byte>
        {
            { UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount, 2 },
            { UnitDataItemNames.FailureHistory.RtcResetCount, 3 },
            { UnitDataItemNames.FailureHistory.RtcCommunicationCount, 4 },
            { UnitDataItemNames.FailureHistory.SocComFailCount, 5 },
            { UnitDataItemNames.FailureHistory.AntComFailCount, 6 },
            { UnitDataItemNames.FailureHistory.OtherMasterDetectionCount, 7 },
            { UnitDataItemNames.FailureHistory.SerialNoRegistrationFailureCount, 8 },
            { UnitDataItemNames.FailureHistory.UnitDisconnectCount, 9 },
            { UnitDataItemNames.FailureHistory.CompatibilityNCCount, 10 },
            { UnitDataItemNames.FailureHistory.PwOutputFailCount, 11 },
            { UnitDataItemNames.FailureHistory.HiAmpereCount, 12 },
            { UnitDataItemNames.FailureHistory.Battery.CertificationFailureCount, 13 },
            { UnitDataItemNames.FailureHistory.Battery.CommunicationFailureCount, 14 },
            { UnitDataItemNames.FailureHistory.ADConverter.FailureCount, 15 },
            { UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibLowTemperature, 16 },
            { UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibHighTemperature, 17 },
            { UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibLowVoltage, 18 },
            { UnitDataItemNames.FailureHistory.DischargeProtectionCount.PlcHighVoltage, 19 },
            { UnitDataItemNames.FailureHistory.ChargeProtectionCount.LowTemperature, 20 },
            { UnitDataItemNames.FailureHistory.ChargeProtectionCount.HighTemperature, 21 },
            { UnitDataItemNames.FailureHistory.SWStickCount.PoswerSW, 22 },
            { UnitDataItemNames.FailureHistory.SWStickCount.LampSW, 23 },
            { UnitDataItemNames.FailureHistory.PotentioSensor.FailureCount, 24 },
            { UnitDataItemNames.FailureHistory.OperationStop.Count, 25 },
            { UnitDataItemNames.FailureHistory.OperationTime.OverCount, 26 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchX, 27 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchY, 28 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchZ, 29 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.AdjustSw, 30 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSc, 31 },
            { UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSp, 32 },
            { UnitDataItemNames.FailureHistory.OperationLever.FailureCount, 33 },
            { UnitDataItemNames.FailureHistory.MRSensor.FailureCount, 34 },
            { UnitDataItemNames.FailureHistory.HallICX.FailureCount, 35 },
            { UnitDataItemNames.FailureHistory.HallICY.FailureCount, 36 },
            { UnitDataItemNames.FailureHistory.PositionGap.SftCalibCount, 37 },
            { UnitDataItemNames.FailureHistory.Motor.FailureCount, 38 },
            { UnitDataItemNames.FailureHistory.Inching.TimeOutCount, 39 },
            { UnitDataItemNames.FailureHistory.Eeprom.FailCount, 40 },
            { UnitDataItemNames.FailureHistory.LinearHoleIC.FailCount, 41 },
            { UnitDataItemNames.FailureHistory.SusSw.FailureCount, 42 },
        };

        #endregion

        #region 定義アイテムの作成

        /// <summary>
        /// ログ定義から、対応表にあるキーの定義アイテムを作成します。
        /// </summary>
        /// <param name="category">分類名</param>
        /// <param name="names">キーと項目名の対応表</param>
        /// <param name="logDefinitions">ログ定義</param>
        /// <param name="getUnitData">キーでユニットの値を取得するメソッド</param>
        /// <returns>定義アイテム</returns>
        private static IEnumerable<UnitDataDefinitionItem> LogItems(string category, IDictionary<string, string> names, IEnumerable<UnitLogDefinitionItem> logDefinitions, Func<Unit, string, object> getUnitData)
        {
            return (logDefinitions ?? Enumerable.Empty<UnitLogDefinitionItem>())
                .Where(e => names.ContainsKey(e.Key))
                .Select(e => new UnitDataDefinitionItem
                {
                    Category = category,
                    Name = names[e.Key],
                    UnitEnableVersion = e.LogEnableVersion,
                    duUnitEnableVersion = e.duUnitEnableVersion,
                    duUnitOtherEnableVersion = e.duUnitOtherEnableVersion,
                    GetUnitData = unit => getUnitData(unit, e.Key)
                });
        }

        /// <summary>
        /// ユニットのログ定義から、設定情報(2桁目)の定義アイテムを作成します。
        /// </summary>
        private static IEnumerable<UnitDataDefinitionItem> Setting2(UnitSpec spec)
        {
            return LogItems(UnitDataCategories.Setting2, setting2Names, spec.UnitLogDefinitions, GetUnitDataFromUnitLogDefinition);
        }

        /// <summary>
        /// DUのログ定義から、設定情報(1桁目)と(2桁目)の定義アイテムを作成します。
        /// </summary>
        private static UnitDataDefinitionItem[] DuSetting(UnitSpec spec, bool setting1)
        {
            IEnumerable<UnitLogDefinitionItem> logDefinitions = spec.UnitLogDefinitions.Where(e => setting1Names.ContainsKey(e.Key) == setting1);
            return (setting1 ? LogItems(UnitDataCategories.Setting1, setting1Names, logDefinitions, GetUnitDataFromUnitLogDefinition)
                             : LogItems(UnitDataCategories.Setting2, setting2Names, logDefinitions, GetUnitDataFromUnitLogDefinition)).ToArray();
        }

        /// <summary>
        /// ユニットのログ定義から、使用履歴情報の定義アイテムを作成します。
        /// </summary>
        private static IEnumerable<UnitDataDefinitionItem> LogUseHistory(UnitSpec spec)
        {
            return LogItems(UnitDataCategories.UseHistory, useHistoryNames, spec.UnitLogDefinitions, GetUnitDataFromUnitLogDefinition);
        }

        /// <summary>
        /// 使用履歴の記録番号から定義アイテムを作成します。
        /// </summary>
        private static IEnumerable<UnitDataDefinitionItem> UseHistory(params string[] names)
        {
            return names.Select(name => new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = name,
                GetUnitData = unit => EtubeDataLinksMemoryData.GetUseHistoryDataWithCount(unit.SlotNo, useHistoryNumbers[name], 3)
            });
        }

        /// <summary>
        /// 障害履歴の記録番号から定義アイテムを作成します。先頭はDTCです。
        /// </summary>
        private static IEnumerable<UnitDataDefinitionItem> FailureHistory(params string[] names)
        {
            var dtc = new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = UnitDataItemNames.FailureHistory.DTC,
                GetUnitData = unit => GetDtcFromFailureHistoryData(unit.SlotNo)
            };
            return new[] { dtc }.Concat(names.Select(name => new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.FailureHistory,
                Name = name,
                GetUnitData = unit => EtubeDataLinksMemoryData.GetFailureHistoryDataWithCount(unit.SlotNo, failureHistoryNumbers[name], 3)
            }));
        }

        /// <summary>
        /// 定義アイテムをつなげます。同じ分類、同じ項目名のアイテムは先のものだけが残ります。
        /// </summary>
        private static UnitDataDefinitionItem[] Join(params IEnumerable<UnitDataDefinitionItem>[] items)
        {
            return items.SelectMany(e => e).GroupBy(e => e.Category + "/" + e.Name).Select(g => g.First()).ToArray();
        }

        /// <summary>
        /// 最終変速日時の定義アイテムです。
        /// </summary>
        private static readonly UnitDataDefinitionItem[] BackupDateTime = new[]
        {
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UseHistory,
                Name = UnitDataItemNames.UseHistory.BackupDateTime,
                GetUnitData = unit => GetBackupDateTimeUseHistoryData(unit.SlotNo)
            }
        };

        #endregion

        #region 共通設定、ユニット情報

        /// <summary>
        /// 共通設定情報の定義アイテムです。
        /// </summary>
        private static readonly UnitDataDefinitionItem[] commonSettingDefinition = new[]
        {
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.OutputDateTime,
                GetUnitData = (unit) => DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss")
            },
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.TerminalInfo,
                GetUnitData = (unit) => TerminalInfo.Get()
            },
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.CommonSetting,
                Name = UnitDataItemNames.CommonSetting.EtubeProjectVersion,
                GetUnitData = (unit) => System.Windows.Forms.Application.ProductVersion.ReplaceRegex(@"\.\d+$", string.Empty)
            },
        };

        /// <summary>
        /// ユニット情報の定義アイテムです。(BT、パワーメーター以外の全ユニット)
        /// </summary>
        private static readonly UnitDataDefinitionItem[] UnitSettingDefinition = new[]
        {
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.DcasSerialNo,
                GetUnitData = (unit) => (unit.SerialNo != null) ? unit.SerialNo.ToString() : null
            },
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.UnitSetting,
                Name = UnitDataItemNames.UnitSetting.FirmwareVersion,
                GetUnitData = (unit) => (unit.Version != null) ? unit.Version.ToString() : null
            },
        };

        #endregion

        #region BT

        private static readonly UnitDataDefinitionItem[] BtE6000UnitDataDefinitionConnectionSetting = new[]
        {
            new UnitDataDefinitionItem
            {
                Category = UnitDataCategories.ConnectionSetting,
                Name = UnitDataItemNames.ConnectionSetting.Battery.FirmwareVersion,
                GetUnitData = (unit) =>
                {
                    FirmwareVersion version;
                    return BtUnitDataLink.GetBatteryVersion(unit.SlotNo, out version) ? version.ToString() : null;
                }
            },
        };

        private static readonly UnitDataDefinitionItem[] BtUseHistory = UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.ChargeCount,
            UnitDataItemNames.UseHistory.Battery.SOC0Count,
            UnitDataItemNames.UseHistory.Battery.LowVoltage1Count,
            UnitDataItemNames.UseHistory.Battery.LowVoltage2Count,
            UnitDataItemNames.UseHistory.Battery.HighVoltageCount,
            UnitDataItemNames.UseHistory.Battery.StateOfCharge,
            UnitDataItemNames.UseHistory.Battery.MaximumTemperature,
            UnitDataItemNames.UseHistory.Battery.MinimumTemperature,
            UnitDataItemNames.UseHistory.BtLedTotalLightTime,
            UnitDataItemNames.UseHistory.ChargeLedTotalLightTime).ToArray();

        private static readonly UnitDataDefinitionItem[] BtE6000UnitDataDefinitionUseHistory = Join(LogUseHistory(BtE6000Unit.Spec), BtUseHistory);
        private static readonly UnitDataDefinitionItem[] BtE6001UnitDataDefinitionUseHistory = Join(LogUseHistory(BtE6001Unit.Spec), BtUseHistory);
        private static readonly UnitDataDefinitionItem[] BtDn110UnitDataDefinitionUseHistory = Join(LogUseHistory(BtDn110Unit.Spec), BtUseHistory);

        private static readonly UnitDataDefinitionItem[] BtE6000UnitDataDefinitionFailureHistory = Join(
            FailureHistory(
                UnitDataItemNames.FailureHistory.Battery.CertificationFailureCount,
                UnitDataItemNames.FailureHistory.Battery.CommunicationFailureCount,
                UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibLowTemperature,
                UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibHighTemperature,
                UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibLowVoltage,
                UnitDataItemNames.FailureHistory.DischargeProtectionCount.PlcHighVoltage,
                UnitDataItemNames.FailureHistory.ChargeProtectionCount.LowTemperature,
                UnitDataItemNames.FailureHistory.ChargeProtectionCount.HighTemperature),
            new[]
            {
                new UnitDataDefinitionItem
                {
                    Category = UnitDataCategories.FailureHistory,
                    Name = UnitDataItemNames.FailureHistory.Battery.ProtectionLog,
                    GetUnitData = (unit) => BtUnitDataLink.GetLatestProtectionLog(unit.SlotNo)
                },
            });

        private static readonly UnitDataDefinitionItem[] BtDn110UnitDataDefinitionFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.Battery.CertificationFailureCount,
            UnitDataItemNames.FailureHistory.Battery.CommunicationFailureCount,
            UnitDataItemNames.FailureHistory.DischargeProtectionCount.LibLowVoltage,
            UnitDataItemNames.FailureHistory.ChargeProtectionCount.LowTemperature,
            UnitDataItemNames.FailureHistory.ChargeProtectionCount.HighTemperature));

        private static readonly UnitDataDefinitionItem[] BmDn100UnitDataDefinitionSetting2 = Join(Setting2(BmDn100Unit.Spec));
        private static readonly UnitDataDefinitionItem[] BmDn100UnitDataDefinitionUseHistory = Join(UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.SWPressCount.PowerSW,
            UnitDataItemNames.UseHistory.UnitRegistHist));
        private static readonly UnitDataDefinitionItem[] BmDn100UnitDataDefinitionFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.Battery.CommunicationFailureCount,
            UnitDataItemNames.FailureHistory.SWStickCount.PoswerSW));

        #endregion

        #region DU

        private static readonly UnitDataDefinitionItem[] DuUseHistory = Join(BackupDateTime, UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.UnitRegistHist,
            UnitDataItemNames.UseHistory.TravelingInformation.TravelingTime,
            UnitDataItemNames.UseHistory.TravelingInformation.Mileage,
            UnitDataItemNames.UseHistory.TravelingInformation.AverageSpeed,
            UnitDataItemNames.UseHistory.TravelingInformation.MaximumSpeed,
            UnitDataItemNames.UseHistory.SWPressCount.PowerSW,
            UnitDataItemNames.UseHistory.SWPressCount.LampSW));

        private static readonly UnitDataDefinitionItem[] DuE6000UnitDataDefinitionSetting1 = DuSetting(DuE6000Unit.Spec, true);
        private static readonly UnitDataDefinitionItem[] DuE6000UnitDataDefinitionSetting2 = DuSetting(DuE6000Unit.Spec, false);
        private static readonly UnitDataDefinitionItem[] DuE6002UnitDataDefinitionSetting1 = DuSetting(DuE6002Unit.Spec, true);
        private static readonly UnitDataDefinitionItem[] DuE6002UnitDataDefinitionSetting2 = DuSetting(DuE6002Unit.Spec, false);
        private static readonly UnitDataDefinitionItem[] DuE8000UnitDataDefinitionSetting1 = DuSetting(DuE8000Unit.Spec, true);
        private static readonly UnitDataDefinitionItem[] DuE8000UnitDataDefinitionSetting2 = DuSetting(DuE8000Unit.Spec, false);
        private static readonly UnitDataDefinitionItem[] DuE8080UnitDataDefinitionSetting1 = DuSetting(DuE8080Unit.Spec, true);
        private static readonly UnitDataDefinitionItem[] DuE8080UnitDataDefinitionSetting2 = DuSetting(DuE8080Unit.Spec, false);

        private static readonly UnitDataDefinitionItem[] DuE6000UnitDataDefinitionUseHistory = Join(DuUseHistory, LogUseHistory(DuE6000Unit.Spec));
        private static readonly UnitDataDefinitionItem[] DuE6002UnitDataDefinitionUseHistory = Join(DuUseHistory, LogUseHistory(DuE6002Unit.Spec));
        private static readonly UnitDataDefinitionItem[] DuE8000UnitDataDefinitionUseHistory = Join(DuUseHistory, LogUseHistory(DuE8000Unit.Spec));

        private static readonly UnitDataDefinitionItem[] DuE6000UnitDataDefinitionFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.RtcResetCount,
            UnitDataItemNames.FailureHistory.UnitDisconnectCount,
            UnitDataItemNames.FailureHistory.CompatibilityNCCount,
            UnitDataItemNames.FailureHistory.PwOutputFailCount,
            UnitDataItemNames.FailureHistory.HiAmpereCount,
            UnitDataItemNames.FailureHistory.Battery.CertificationFailureCount,
            UnitDataItemNames.FailureHistory.Battery.CommunicationFailureCount,
            UnitDataItemNames.FailureHistory.Motor.FailureCount,
            UnitDataItemNames.FailureHistory.Eeprom.FailCount,
            UnitDataItemNames.FailureHistory.SWStickCount.PoswerSW,
            UnitDataItemNames.FailureHistory.SWStickCount.LampSW));

        private static readonly UnitDataDefinitionItem[] DuE8000UnitDataDefinitionFailureHistory = Join(DuE6000UnitDataDefinitionFailureHistory, FailureHistory(
            UnitDataItemNames.FailureHistory.SocComFailCount,
            UnitDataItemNames.FailureHistory.OtherMasterDetectionCount,
            UnitDataItemNames.FailureHistory.SerialNoRegistrationFailureCount));

        #endregion

        #region SC

        private static readonly UnitDataDefinitionItem[] ScUseHistory = Join(BackupDateTime, UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.Display.DisplayLighting,
            UnitDataItemNames.UseHistory.Display.DisplayLightingCount,
            UnitDataItemNames.UseHistory.Display.BacklightLighting,
            UnitDataItemNames.UseHistory.SWPressCount.PowerSW,
            UnitDataItemNames.UseHistory.SWPressCount.LampSW));

        private static readonly UnitDataDefinitionItem[] ScFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.RtcResetCount,
            UnitDataItemNames.FailureHistory.RtcCommunicationCount,
            UnitDataItemNames.FailureHistory.UnitDisconnectCount,
            UnitDataItemNames.FailureHistory.SWStickCount.PoswerSW,
            UnitDataItemNames.FailureHistory.SWStickCount.LampSW));

        private static readonly UnitDataDefinitionItem[] ScE6000UnitDataDefinitionSetting2 = Join(Setting2(ScE6000Unit.Spec),
            LogItems(UnitDataCategories.Setting2, setting2Names, ScE6000Unit.BackupDefinitions, GetUnitDataFromScE6000UnitBackupLogDefinitions));
        private static readonly UnitDataDefinitionItem[] ScE6010UnitDataDefinitionSetting2 = Join(Setting2(ScE6010Unit.Spec),
            LogItems(UnitDataCategories.Setting2, setting2Names, ScE6010Unit.BackupDefinitions, GetUnitDataFromScE6010UnitBackupLogDefinitions));
        private static readonly UnitDataDefinitionItem[] ScE8000UnitDataDefinitionSetting2 = Join(Setting2(ScE8000Unit.Spec),
            LogItems(UnitDataCategories.Setting2, setting2Names, ScE8000Unit.BackupDefinitions, GetUnitDataFromScE8000UnitBackupLogDefinitions));
        private static readonly UnitDataDefinitionItem[] ScMt800UnitDataDefinitionSetting2 = Join(Setting2(ScMt800Unit.Spec));

        private static readonly UnitDataDefinitionItem[] ScE6000UnitDataDefinitionUseHistory = ScUseHistory;
        private static readonly UnitDataDefinitionItem[] ScE6010UnitDataDefinitionUseHistory = ScUseHistory;
        private static readonly UnitDataDefinitionItem[] ScE8000UnitDataDefinitionUseHistory = ScUseHistory;
        private static readonly UnitDataDefinitionItem[] ScMt800UnitDataDefinitionUseHistory = ScUseHistory;
        private static readonly UnitDataDefinitionItem[] ScM9050UnitDataDefinitionUseHistory = ScUseHistory;
        private static readonly UnitDataDefinitionItem[] ScE6000UnitDataDefinitionFailureHistory = ScFailureHistory;
        private static readonly UnitDataDefinitionItem[] ScE6010UnitDataDefinitionFailureHistory = ScFailureHistory;
        private static readonly UnitDataDefinitionItem[] ScE8000UnitDataDefinitionFailureHistory = ScFailureHistory;
        private static readonly UnitDataDefinitionItem[] ScMt800UnitDataDefinitionFailureHistory = ScFailureHistory;
        private static readonly UnitDataDefinitionItem[] ScM9050UnitDataDefinitionFailureHistory = ScFailureHistory;

        #endregion

        #region SW、ST

        private static readonly UnitDataDefinitionItem[] SwUseHistory = Join(UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchY,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX2,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchY2,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSp,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSc));

        private static readonly UnitDataDefinitionItem[] SwFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchX,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchY,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSc,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSp));

        private static readonly UnitDataDefinitionItem[] StUseHistory = Join(UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchX,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchY,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchZ,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjShort,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong1,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong2,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSp,
            UnitDataItemNames.UseHistory.SwitchPressCount.SwitchSc));

        private static readonly UnitDataDefinitionItem[] StFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchX,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchY,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchZ,
            UnitDataItemNames.FailureHistory.SwitchStickCount.AdjustSw,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSc,
            UnitDataItemNames.FailureHistory.SwitchStickCount.SwitchSp));

        private static readonly UnitDataDefinitionItem[] SwS705UnitDataDefinitionSetting2 = Join(Setting2(SwS705Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SwE6000UnitDataDefinitionSetting2 = Join(Setting2(SwE6000Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SwE6010UnitDataDefinitionSetting2 = Join(Setting2(SwE6010RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwE8000LUnitDataDefinitionSetting2 = Join(Setting2(SwE8000LUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwM9050UnitDataDefinitionSetting2 = Join(Setting2(SwM9050RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwM9050LUnitDataDefinitionSetting2 = Join(Setting2(SwM9050LUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwM8050LUnitDataDefinitionSetting2 = Join(Setting2(SwM8050LUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwR9150UnitDataDefinitionSetting2 = Join(Setting2(SwR9150RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] Sw9071UnitDataDefinitionSetting2 = Join(Setting2(Sw9071RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] SwRl70UnitDataDefinitionSetting2 = Join(Setting2(SwRl70Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SwRl71UnitDataDefinitionSetting2 = Join(Setting2(SwRl71Unit.Spec));
        private static readonly UnitDataDefinitionItem[] St6770UnitDataDefinitionSetting2 = Join(Setting2(St6770RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] St6870UnitDataDefinitionSetting2 = Join(Setting2(St6870RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] St9070UnitDataDefinitionSetting2 = Join(Setting2(St9070RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] StR9160UnitDataDefinitionSetting2 = Join(Setting2(StR9160RUnit.Spec));
        private static readonly UnitDataDefinitionItem[] StR9170UnitDataDefinitionSetting2 = Join(Setting2(StR9170RUnit.Spec));

        private static readonly UnitDataDefinitionItem[] SwS705UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwE6000UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwE6010UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwM9050UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwM8050UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwR9150UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwRl70UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwRl71UnitDataDefinitionUseHistory = SwUseHistory;
        private static readonly UnitDataDefinitionItem[] SwS705UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwE6000UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwE6010UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwM9050UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwM8050UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwR9150UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwRl70UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwRl71UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] Sw9071UnitDataDefinitionFailureHistory = SwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SwR600UnitDataDefinitionFailureHistory = SwFailureHistory;

        private static readonly UnitDataDefinitionItem[] St6770UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] St6870UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] St9070UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] St9071UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] StR9150UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] StR9160UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] StR9170UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] StR9180UnitDataDefinitionUseHistory = StUseHistory;
        private static readonly UnitDataDefinitionItem[] St6770UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] St6870UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] St9070UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] St9071UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StR785UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StR9150UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StR9160UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StR9170UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StR9180UnitDataDefinitionFailureHistory = StFailureHistory;
        private static readonly UnitDataDefinitionItem[] StS705UnitDataDefinitionFailureHistory = StFailureHistory;

        #endregion

        #region FD、RD

        private static readonly UnitDataDefinitionItem[] FdUseHistory = Join(BackupDateTime, UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.GearShift.ShiftCount,
            UnitDataItemNames.UseHistory.GearShift.AdjustCont,
            UnitDataItemNames.UseHistory.GearShift.TrimCount));

        private static readonly UnitDataDefinitionItem[] FdFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.Motor.FailureCount,
            UnitDataItemNames.FailureHistory.PotentioSensor.FailureCount,
            UnitDataItemNames.FailureHistory.OperationStop.Count,
            UnitDataItemNames.FailureHistory.OperationTime.OverCount,
            UnitDataItemNames.FailureHistory.PositionGap.SftCalibCount));

        private static readonly UnitDataDefinitionItem[] RdUseHistory = Join(BackupDateTime, UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.GearShift.ShiftCount,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCount,
            UnitDataItemNames.UseHistory.GearShift.AdjustCont,
            UnitDataItemNames.UseHistory.GearShift.Adjust2Cont,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftSetCount,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftSet2Count,
            UnitDataItemNames.UseHistory.GearShift.SaverResetCount));

        private static readonly UnitDataDefinitionItem[] RdFailureHistory = Join(FdFailureHistory, FailureHistory(
            UnitDataItemNames.FailureHistory.Inching.TimeOutCount,
            UnitDataItemNames.FailureHistory.LinearHoleIC.FailCount));

        private static readonly UnitDataDefinitionItem[] Fd6770UnitDataDefinitionSetting2 = Join(Setting2(Fd6770Unit.Spec));
        private static readonly UnitDataDefinitionItem[] Fd9070UnitDataDefinitionSetting2 = Join(Setting2(Fd9070Unit.Spec));
        private static readonly UnitDataDefinitionItem[] FdM9050UnitDataDefinitionSetting2 = Join(Setting2(FdM9050Unit.Spec));
        private static readonly UnitDataDefinitionItem[] FdM9070UnitDataDefinitionSetting2 = Join(Setting2(FdM9070Unit.Spec));
        private static readonly UnitDataDefinitionItem[] FdR9150UnitDataDefinitionSetting2 = Join(Setting2(FdR9150Unit.Spec));
        private static readonly UnitDataDefinitionItem[] Rd6770UnitDataDefinitionSetting2 = Join(Setting2(Rd6770Unit.Spec));
        private static readonly UnitDataDefinitionItem[] Rd9070UnitDataDefinitionSetting2 = Join(Setting2(Rd9070Unit.Spec));
        private static readonly UnitDataDefinitionItem[] RdM9050GsUnitDataDefinitionSetting2 = Join(Setting2(RdM9050GSUnit.Spec));
        private static readonly UnitDataDefinitionItem[] RdR9150UnitDataDefinitionSetting2 = Join(Setting2(RdR9150Unit.Spec));

        private static readonly UnitDataDefinitionItem[] Fd6770UnitDataDefinitionUseHistory = FdUseHistory;
        private static readonly UnitDataDefinitionItem[] FdM9050UnitDataDefinitionUseHistory = FdUseHistory;
        private static readonly UnitDataDefinitionItem[] FdM8070UnitDataDefinitionUseHistory = FdUseHistory;
        private static readonly UnitDataDefinitionItem[] FdR9150UnitDataDefinitionUseHistory = FdUseHistory;
        private static readonly UnitDataDefinitionItem[] Fd6770UnitDataDefinitionFailureHistory = FdFailureHistory;
        private static readonly UnitDataDefinitionItem[] Fd9070UnitDataDefinitionFailureHistory = FdFailureHistory;
        private static readonly UnitDataDefinitionItem[] FdM9050UnitDataDefinitionFailureHistory = FdFailureHistory;
        private static readonly UnitDataDefinitionItem[] FdM8070UnitDataDefinitionFailureHistory = FdFailureHistory;

        private static readonly UnitDataDefinitionItem[] Rd6770UnitDataDefinitionUseHistory = RdUseHistory;
        private static readonly UnitDataDefinitionItem[] Rd9070GsUnitDataDefinitionUseHistory = RdUseHistory;
        private static readonly UnitDataDefinitionItem[] RdM9050GsUnitDataDefinitionUseHistory = RdUseHistory;
        private static readonly UnitDataDefinitionItem[] RdM8050GsUnitDataDefinitionUseHistory = Join(RdUseHistory, UseHistory(
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw2Stage,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw3Stage,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntIw4Stage,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw2Stage,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw3Stage,
            UnitDataItemNames.UseHistory.GearShift.MultiShiftCntOw4Stage));
        private static readonly UnitDataDefinitionItem[] Rd6770UnitDataDefinitionFailureHistory = RdFailureHistory;
        private static readonly UnitDataDefinitionItem[] Rd9070UnitDataDefinitionFailureHistory = RdFailureHistory;
        private static readonly UnitDataDefinitionItem[] RdM9050GsUnitDataDefinitionFailureHistory = RdFailureHistory;
        private static readonly UnitDataDefinitionItem[] RdM8050GsUnitDataDefinitionFailureHistory = RdFailureHistory;

        #endregion

        #region EW、MU

        private static readonly UnitDataDefinitionItem[] EwUseHistory = Join(UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.UnitRegistHist,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjShort,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong1,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjLong2,
            UnitDataItemNames.UseHistory.SwitchPressCount.AdjLed,
            UnitDataItemNames.UseHistory.AdjLedTotalLightTime));

        private static readonly UnitDataDefinitionItem[] EwFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.CPUCommunicationFailureCount,
            UnitDataItemNames.FailureHistory.AntComFailCount,
            UnitDataItemNames.FailureHistory.UnitDisconnectCount,
            UnitDataItemNames.FailureHistory.ADConverter.FailureCount,
            UnitDataItemNames.FailureHistory.SwitchStickCount.AdjustSw));

        private static readonly UnitDataDefinitionItem[] EwWu101UnitDataDefinitionSetting2 = Join(Setting2(EwWu101Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SmEw90AUnitDataDefinitionSetting2 = Join(Setting2(SmEw90AUnit.Spec));
        private static readonly UnitDataDefinitionItem[] EwWu101UnitDataDefinitionUseHistory = EwUseHistory;
        private static readonly UnitDataDefinitionItem[] SmEw90AUnitDataDefinitionUseHistory = EwUseHistory;
        private static readonly UnitDataDefinitionItem[] EwRs910UnitDataDefinitionUseHistory = EwUseHistory;
        private static readonly UnitDataDefinitionItem[] EwWu101UnitDataDefinitionFailureHistory = EwFailureHistory;
        private static readonly UnitDataDefinitionItem[] SmEw90AUnitDataDefinitionFailureHistory = EwFailureHistory;
        private static readonly UnitDataDefinitionItem[] EwRs910UnitDataDefinitionFailureHistory = EwFailureHistory;

        private static readonly UnitDataDefinitionItem[] MuS705UnitDataDefinitionSetting2 = Join(Setting2(MuS705Unit.Spec));
        private static readonly UnitDataDefinitionItem[] MuS705UnitDataDefinitionUseHistory = Join(BackupDateTime, UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.GearShift.ShiftCount,
            UnitDataItemNames.UseHistory.GearShift.AdjustCont));
        private static readonly UnitDataDefinitionItem[] MuS705UnitDataDefinitionFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.Motor.FailureCount,
            UnitDataItemNames.FailureHistory.MRSensor.FailureCount,
            UnitDataItemNames.FailureHistory.HallICX.FailureCount,
            UnitDataItemNames.FailureHistory.HallICY.FailureCount,
            UnitDataItemNames.FailureHistory.OperationStop.Count));

        private static readonly UnitDataDefinitionItem[] SmMu70UnitDataDefinitionSetting2 = Join(Setting2(SmMu70Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SmMu71UnitDataDefinitionSetting2 = Join(Setting2(SmMu71Unit.Spec));
        private static readonly UnitDataDefinitionItem[] SmMu70UnitDataDefinitionUseHistory = Join(UseHistory(
            UnitDataItemNames.UseHistory.ResetCount,
            UnitDataItemNames.UseHistory.SusSw.LockoutCount,
            UnitDataItemNames.UseHistory.SusSw.UnlockCount,
            UnitDataItemNames.UseHistory.SusSw.MidCount));
        private static readonly UnitDataDefinitionItem[] SmMu71UnitDataDefinitionUseHistory = Join(SmMu70UnitDataDefinitionUseHistory, UseHistory(
            UnitDataItemNames.UseHistory.SusSw.Pos1Count,
            UnitDataItemNames.UseHistory.SusSw.Pos2Count,
            UnitDataItemNames.UseHistory.SusSw.Pos3Count));
        private static readonly UnitDataDefinitionItem[] SmMu70UnitDataDefinitionFailureHistory = Join(FailureHistory(
            UnitDataItemNames.FailureHistory.Motor.FailureCount,
            UnitDataItemNames.FailureHistory.Eeprom.FailCount,
            UnitDataItemNames.FailureHistory.LinearHoleIC.FailCount));
        private static readonly UnitDataDefinitionItem[] SmMu75UnitDataDefinitionFailureHistory = Join(SmMu70UnitDataDefinitionFailureHistory, FailureHistory(
            UnitDataItemNames.FailureHistory.SusSw.FailureCount));

        #endregion

        #region 定義テーブル

        /// <summary>
        /// ユニット種別ごと、データ取得イベントごとの定義アイテムの一覧です。<br/>
        /// [UnitDataDefinition] 属性の付いた Create...UnitDataDefinition メソッドで、属性の Units ごとに作成します。
        /// </summary>
        private static readonly IDictionary<Type, IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>> definitions = CreateDefinitions();

        /// <summary>
        /// 定義テーブルを作成します。
        /// </summary>
        /// <returns>ユニット種別ごとの定義</returns>
        private static IDictionary<Type, IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>> CreateDefinitions()
        {
            var result = new Dictionary<Type, IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>>();
            foreach (var method in typeof(UnitDataDefinitions).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                var attribute = (UnitDataDefinitionAttribute)Attribute.GetCustomAttribute(method, typeof(UnitDataDefinitionAttribute));
                if (attribute == null)
                {
                    continue;
                }

                foreach (Type unitType in attribute.Units)
                {
                    result[unitType] = (IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>)method.Invoke(null, null);
                }
            }
            return result;
        }

        #endregion
    }
}
