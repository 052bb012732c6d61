using System;
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証申請(RegistWarranty)で送る項目の定義: the request's auth and access key, the service
    /// report the user enters, and the data read from each connected unit, under the names of
    /// UnitDataItemNames.
    /// </summary>
    public static partial class WarrantyDifinitions
    {
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> requestAuthDefinition = new WarrantyJsonDefinitionItem[]{
                new WarrantyJsonDefinitionItem(UnitDataItemNames.auth.user_id, x=>((ServiceSupportAuthentication)x).user_id) { Category = DataCategories.auth },
                new WarrantyJsonDefinitionItem(UnitDataItemNames.auth.send_datetime, x=>((ServiceSupportAuthentication)x).send_datetime) { Category = DataCategories.auth },
                new WarrantyJsonDefinitionItem(UnitDataItemNames.auth.hash, x=>((ServiceSupportAuthentication)x).hash) { Category = DataCategories.auth }
        };
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> requestAccessKeyDefinition = new WarrantyJsonDefinitionItem[]{
                new WarrantyJsonDefinitionItem(UnitDataItemNames.access_key.Key, x=>((ServiceSupportAccessKey)x).key) { Category = DataCategories.access_key },
                new WarrantyJsonDefinitionItem(UnitDataItemNames.access_key.TerminalInfo, x=>((ServiceSupportAccessKey)x).terminal_info) { Category = DataCategories.access_key }
        };

        /// <summary>
        /// 利用者が入力するサービスレポート
        /// </summary>
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> serviceReportDefinition = new WarrantyJsonDefinitionItem[]{
                UserDataItem(UnitDataItemNames.data.ServiceReport.UserID, ds=>ds.UserID),
                UserDataItem(UnitDataItemNames.data.ServiceReport.ETubeProjectVersion, ds=>ds.ETubeProjectVersion),
                UserDataItem(UnitDataItemNames.data.ServiceReport.BikeType, ds=>ds.BikeType),
                UserDataItem(UnitDataItemNames.data.ServiceReport.CompanyName, ds=>ds.CompanyName),
                UserDataItem(UnitDataItemNames.data.ServiceReport.CustomerNo, ds=>ds.CustomerNo),
                UserDataItem(UnitDataItemNames.data.ServiceReport.EbikeManufacturer, ds=>ds.EbikeManufacturer),
                UserDataItem(UnitDataItemNames.data.ServiceReport.ZipCodeTown, ds=>ds.ZipCodeTown),
                UserDataItem(UnitDataItemNames.data.ServiceReport.Address1, ds=>ds.Address1),
                UserDataItem(UnitDataItemNames.data.ServiceReport.Address2, ds=>ds.Address2),
                UserDataItem(UnitDataItemNames.data.ServiceReport.EbikeModelName, ds=>ds.EbikeModelName),
                UserDataItem(UnitDataItemNames.data.ServiceReport.ContactPerson, ds=>ds.ContactPerson),
                UserDataItem(UnitDataItemNames.data.ServiceReport.ProductionYear, ds=>ds.ProductionYear),
                UserDataItem(UnitDataItemNames.data.ServiceReport.Telefon, ds=>ds.Telefon),
                UserDataItem(UnitDataItemNames.data.ServiceReport.PurchaseDate, ds=>ds.PurchaseDate),
                UserDataItem(UnitDataItemNames.data.ServiceReport.DefectiveComponent, ds=>ds.DefectiveComponent),
                UserDataItem(UnitDataItemNames.data.ServiceReport.SerialNumber, ds=>ds.SerialNumber),
                UserDataItem(UnitDataItemNames.data.ServiceReport.DcasSerial, ds=>ds.DcasSerial),
                UserDataItem(UnitDataItemNames.data.ServiceReport.DescriptionError, ds=>ds.DescriptionError)
        };

        /// <summary>
        /// D/U不良の場合だけ送る D/U の設定 (WarrantySnapshot.IsDUDefective looks for these keys)
        /// </summary>
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> driveUnitDefinition = new WarrantyJsonDefinitionItem[]{
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.LightConnection, "Lamp"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.NumberOfRearGearTeeth, "RearTeeth"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.RearTeethPattern, "ToothGroupSelection"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.NumberOfFrontGearTeeth, "FrontTeeth"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.MaximumNumberOfGears, "MaxGear"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.GearShiftingType, "RearForm"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.Method, "RearPowerType"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.DriveUnitInstallationAngle, "MountingAngle"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.DestinationFactory, "DestinationFactory"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.DestinationOem, "Destination"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.DriveUnit.LightingTime, "LightingTime")
        };

        private static readonly IEnumerable<WarrantyJsonDefinitionItem> driveUnitReportDefinition = new WarrantyJsonDefinitionItem[]{
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.UnitName, unit=>unit.UnitSpec.ModelNo),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.FirmwareVersion, unit=>unit.Version.ToString()),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.TyreCircumference, "TireCircumference"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.GearShiftingType, "RearForm"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.Method, "RearPowerType"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.MaximumNumberOfGears, "MaxGear"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.NumberOfFrontGearTeeth, "FrontTeeth"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.NumberOfRearGearTeeth, "RearTeeth"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.RearTeethPattern, "ToothGroupSelection"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.DestinationFactory, "DestinationFactory"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.DestinationOem, "Destination"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.LightingTime, "LightingTime"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.LightConnection, "Lamp"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.InstallationAngle, "MountingAngle"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.StartMode, "StartMode"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistPattern, "AssistPattern"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.RidingCharacteristic, "RidingCharacteristic"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeBoostRatio, "AssistModeBoostRatio"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeBoostTorque, "AssistModeBoostTorque"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeBoostPowerLimit, "AssistModeBoostPowerLimit"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeTrailRatio, "AssistModeTrailRatio"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeTrailTorque, "AssistModeTrailTorque"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeTrailPowerLimit, "AssistModeTrailPowerLimit"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeEcoRatio, "AssistModeEcoRatio"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeEcoTorque, "AssistModeEcoTorque"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AssistModeEcoPowerLimit, "AssistModeEcoPowerLimit"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.WalkAssistPower, "WalkAssist"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AutoGearChangeMode, "AutoGearChangeModeLog"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.AutoGearChangeAdjust, "AutoGearChangeAdjustLog"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.TotalDistance, "TotalDistance"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.DriveUnit.ShiftNumberLimit, "ShiftNumberLimit")
        };

        /// <summary>
        /// The remaining capacity is CalculateBatteryFullChargeCapacity of the battery's cycle
        /// count and full-charge capacity. The battery stands behind the drive unit and has no
        /// Version of its own: its firmware version is read through the drive unit (null when it
        /// can't be).
        /// </summary>
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> batteryReportDefinition = new WarrantyJsonDefinitionItem[]{
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Battery.UnitName, unit=>unit.UnitSpec.ModelNo),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Battery.FirmwareVersion, unit=>BatteryVersion(unit)?.ToString()),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Battery.CycleCount, "CycleCount"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Battery.StateCharge, "RemainingCapacity"),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Battery.RemainingCapacity, unit=>CalculateBatteryFullChargeCapacity(BatteryVersion(unit),
                        (int?)(long?)GetUnitDataFromUnitLogDefinition(unit, "CycleCount"), (int?)(long?)GetUnitDataFromUnitLogDefinition(unit, "FullChargeCapacity"), unit))
        };

        private static readonly IEnumerable<WarrantyJsonDefinitionItem> indicatorReportDefinition = new WarrantyJsonDefinitionItem[]{
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.UnitName, unit=>unit.UnitSpec.ModelNo),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.FirmwareVersion, unit=>unit.Version.ToString()),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.DisplayUnits, "DistanceUnit"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.TravelingTime, "DrivingTime"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.AverageSpeed, "AverageVelocity"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.MaximumSpeed, "MaximumVelocity"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.RangeOverView, "RangeOverview"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.Cadence, "Cadence"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.Nowtime, "NowTime"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.BeepSetting, "Beep"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.BacklightSetting, "BackLight"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.DisplayLanguage, "Language"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.BacklightBrightness, "BackLightBrightness"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Indicator.FontColor, "FontColor"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.TyreCircumferencegName, "TireCircumference"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.GearShiftingType, "RearForm"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.Method, "RearPowerType"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.MaximumNumberOfGears, "MaxGear"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.NumberOfFrontGearTeeth, "FrontTeeth"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.NumberOfRearGearTeeth, "RearTeeth"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.LightConnection, "Lamp"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.DriveUnitInstallationAngle, "MountingAngle"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.AssistPattern, "AssistPattern"),
                IndicatorBackupItem(UnitDataItemNames.data.ServiceReport.UserReport.IndicatorBackup.ShiftNumberLimit, "ShiftNumberLimit")
        };

        private static readonly IEnumerable<WarrantyJsonDefinitionItem> motorReportDefinition = new WarrantyJsonDefinitionItem[]{
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Motor.UnitName, unit=>unit.UnitSpec.ModelNo),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Motor.FirmwareVersion, unit=>unit.Version.ToString()),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Motor.AdjustLevel, "AdjustLevel"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Motor.MaximumNumberOfGearsSetteing, "ShiftNumberLimit")
        };

        /// <summary>
        /// The switch items carry the switch's serial number; the serializer groups them into one
        /// "sw" entry per switch.
        /// </summary>
        private static readonly IEnumerable<WarrantyJsonDefinitionItem> switchReportDefinition = new WarrantyJsonDefinitionItem[]{
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.UnitName, unit=>unit.UnitSpec.ModelNo),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.FirmwareVersion, unit=>unit.Version.ToString()),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchMode, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchType")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchX, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchX")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchY, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchY")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchZ, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchZ")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchX2, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchX2")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchY2, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchY2")),
                SwitchItem(UnitDataItemNames.data.ServiceReport.UserReport.ShiftingSwitch.SwitchA, unit=>GetUnitDataFromUnitLogDefinition(unit, "SwitchA"))
        };

        private static readonly IEnumerable<WarrantyJsonDefinitionItem> rdReportDefinition = new WarrantyJsonDefinitionItem[]{
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Rd.UnitName, unit=>unit.UnitSpec.ModelNo),
                UnitDataItem(UnitDataItemNames.data.ServiceReport.UserReport.Rd.FirmwareVersion, unit=>unit.Version.ToString()),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Rd.Speed, "ShiftSpeed"),
                UnitLogItem(UnitDataItemNames.data.ServiceReport.UserReport.Rd.SpeedSw, "ShiftSpeedSw")
        };

        /// <summary>
        /// ユニット分類ごとのユーザレポート (stays below the lists it holds)
        /// </summary>
        private static readonly IDictionary<UnitCategory, IEnumerable<WarrantyJsonDefinitionItem>> userReportDefinitions = new Dictionary<UnitCategory, IEnumerable<WarrantyJsonDefinitionItem>>(){
                { UnitCategory.DU, driveUnitReportDefinition },
                { UnitCategory.BT, batteryReportDefinition },
                { UnitCategory.SC, indicatorReportDefinition },
                { UnitCategory.MU, motorReportDefinition },
                { UnitCategory.SW, switchReportDefinition },
                { UnitCategory.ST, switchReportDefinition },
                { UnitCategory.RD, rdReportDefinition }
        };

        public static IEnumerable<WarrantyJsonDefinitionItem> RequestAuthDefinition => requestAuthDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> RequestAccessKeyDefinition => requestAccessKeyDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> ServiceReportDefinition => serviceReportDefinition;

        /// <summary>
        /// 保証申請で送るユニットの項目: the unit's user report items by its category, and for the
        /// drive unit of a D/U defect also its settings. Empty for a unit of no listed category.
        /// </summary>
        public static IEnumerable<WarrantyJsonDefinitionItem> GetRegistDefinition(Unit unit, bool duDefective)
        {
            var retval = new List<WarrantyJsonDefinitionItem>();
            IEnumerable<WarrantyJsonDefinitionItem> items;
            if (duDefective && unit.UnitSpec.Category == UnitCategory.DU)
            {
                retval.AddRange(driveUnitDefinition);
            }
            if (userReportDefinitions.TryGetValue(unit.UnitSpec.Category, out items))
            {
                retval.AddRange(items);
            }
            return retval;
        }

        private static WarrantyJsonDefinitionItem UserDataItem(string name, Func<WarrantyDataSet, object> getUserData)
        {
            return new WarrantyJsonDefinitionItem() { Category = DataCategories.data, Name = name, GetUserData = getUserData };
        }

        private static WarrantyJsonDefinitionItem UnitDataItem(string name, Func<Unit, object> getUnitData)
        {
            return new WarrantyJsonDefinitionItem() { Category = DataCategories.data, Name = name, GetUnitData = getUnitData };
        }

        /// <summary>
        /// The value the unit's own log definition of that key reads from the unit.
        /// </summary>
        private static WarrantyJsonDefinitionItem UnitLogItem(string name, string key)
        {
            return new WarrantyJsonDefinitionItem() { Category = DataCategories.data, Name = name, Key = key, GetUnitData = unit => GetUnitDataFromUnitLogDefinition(unit, key) };
        }

        /// <summary>
        /// The value the display's backup log definition of that key reads (null for a display
        /// without backup definitions).
        /// </summary>
        private static WarrantyJsonDefinitionItem IndicatorBackupItem(string name, string key)
        {
            return new WarrantyJsonDefinitionItem()
            {
                Category = DataCategories.data,
                Name = name,
                Key = key,
                GetUnitData = unit => unit is ScE6000Unit ? GetUnitDataFromScE6000UnitBackupLogDefinitions(unit, key)
                        : unit is ScE6010Unit ? GetUnitDataFromScE6010UnitBackupLogDefinitions(unit, key)
                        : unit is ScE8000Unit ? GetUnitDataFromScE8000unitBackupLogDefinitions(unit, key)
                        : null
            };
        }

        private static FirmwareVersion BatteryVersion(Unit unit)
        {
            FirmwareVersion version;
            return Unit.GetBatteryVersion(unit.SlotNo, out version) ? version : null;
        }

        private static WarrantyJsonDefinitionItem SwitchItem(string name, Func<Unit, object> getUnitData)
        {
            return new WarrantyJsonDefinitionItem() { Category = DataCategories.data, Name = name, SerialNo = unit => unit.SerialNo.ToString(), GetUnitData = getUnitData };
        }
    }
}
