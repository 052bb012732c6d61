/*
 * Names the string keys used in warranty data, exposes the tables from the other part of the
 * class, and chooses among them. Get(Unit, Unit) runs an ordered set of model and type tests,
 * comparing firmware version integers with CompatibilityConfig thresholds to add one table, and
 * falls back to the type-keyed dictionary. Get(string) searches that dictionary's lists by output
 * name and returns a copy. CalculateBatteryFullChargeCapacity either estimates capacity from a
 * battery's cycle count, using the constants in the tables part, or passes the stored capacity
 * through. Private helpers read unit log values by key from a unit's spec or from the ScE6000,
 * ScE6010 and ScE8000 backup definitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    public static partial class WarrantyDifinitions
    {
        /// <summary>
        /// The category strings are static readonly rather than const, so callers read the value at
        /// run time instead of a copy compiled into their own assembly.
        /// </summary>
        public static class DataCategories
        {
            public static readonly string auth = "auth";
            public static readonly string access_key = "access_key";
            public static readonly string data = "data";
        }

        /// <summary>
        /// Key names grouped by category. Some strings repeat across groups, for example
        /// auth.user_id and data.ServiceReport.UserID are both "user_id", so the group, not the
        /// string alone, tells them apart.
        /// </summary>
        public static class UnitDataItemNames
        {
            public static class auth
            {
                public static readonly string user_id = "user_id";
                public static readonly string send_datetime = "send_datetime";
                public static readonly string hash = "hash";
            }

            public static class access_key
            {
                public static readonly string Key = "key";
                public static readonly string TerminalInfo = "terminal_info";
            }
            
            /// <summary>
            /// Don't change or remove these keys!
            /// </summary>
            public static class data
            {
                /// <summary>
                /// Service-report keys. The snake_case strings are separate from the C# names:
                /// ZipCodeTown is stored as "zip_code" and ETubeProjectVersion as "etube_version".
                /// </summary>
                public static class ServiceReport
                {
                    public static readonly string UserID = "user_id";
                    public static readonly string ETubeProjectVersion = "etube_version";
                    public static readonly string BikeType = "bike_type";
                    public static readonly string CompanyName = "company_name";
                    public static readonly string CustomerNo = "customer_no";
                    public static readonly string EbikeManufacturer = "ebike_manufacturer";
                    public static readonly string ZipCodeTown = "zip_code";
                    public static readonly string Address1 = "address1";
                    public static readonly string Address2 = "address2";
                    public static readonly string EbikeModelName = "ebike_modelname";
                    public static readonly string ContactPerson = "contact_person";
                    public static readonly string ProductionYear = "production_year";
                    public static readonly string Telefon = "telefon";
                    public static readonly string PurchaseDate = "purchase_date";
                    public static readonly string DefectiveComponent = "defective_component";
                    public static readonly string SerialNumber = "serial_number";
                    public static readonly string DcasSerial = "dcas_serial_no";
                    public static readonly string DescriptionError = "description_error";

                    /// <summary>
                    /// Drive-unit keys for the service report carry no group prefix, while the
                    /// DriveUnit group under UserReport repeats several of the same fields with a
                    /// ut_ prefix; LightConnection is "light_connect_kbn" here and
                    /// "ut_light_connection" there.
                    /// </summary>
                    public static class DriveUnit
                    {
                        public static readonly string LightConnection = "light_connect_kbn";
                        public static readonly string WheelDimension = "wheel_dimension";
                        public static readonly string NumberOfRearGearTeeth = "rear_num";
                        public static readonly string RearTeethPattern = "rear_teeth_pattern";
                        public static readonly string NumberOfFrontGearTeeth = "chainwheel_num";
                        public static readonly string MaximumNumberOfGears = "gear_num";
                        public static readonly string GearShiftingType = "gear_shift_kbn";
                        public static readonly string Method = "method_kbn";
                        public static readonly string DriveUnitInstallationAngle = "angle_num";
                        public static readonly string DestinationFactory = "destination_factory";
                        public static readonly string DestinationOem = "destination_oem";
                        public static readonly string LightingTime = "lighting_time";
                        public static readonly string BatteryPosition = "battery_pos_kbn";
                    }

                    /// <summary>
                    /// Each UserReport group puts a short prefix on its keys (bt_, ut_, in_, ink_,
                    /// mu_, sw_, rd_), so members with the same C# name, such as UnitName or
                    /// FirmwareVersion, map to a different string in each group.
                    /// </summary>
                    public static class UserReport
                    {
                        public static class Battery
                        {
                            public static readonly string UnitName = "bt_unit_name";
                            public static readonly string FirmwareVersion = "bt_firmware_version";
                            public static readonly string CycleCount = "bt_cycle_count";
                            public static readonly string StateCharge = "bt_state_charge";
                            public static readonly string RemainingCapacity = "bt_remaining_capacity";
                        }

                        public static class DriveUnit
                        {
                            public static readonly string UnitName = "ut_unit_name";
                            public static readonly string FirmwareVersion = "ut_firmware_version";
                            public static readonly string DcasFirmwareVersion = "ut_dcas_firmware_version";
                            public static readonly string TyreCircumference = "ut_tyre_circumference";
                            public static readonly string GearShiftingType = "ut_gear_shifting_type";
                            public static readonly string Method = "ut_method";
                            public static readonly string MaximumNumberOfGears = "ut_maximum_number_gears";
                            public static readonly string NumberOfFrontGearTeeth = "ut_number_front_gear_teeth";
                            public static readonly string NumberOfRearGearTeeth = "ut_number_rear_gear_teeth";
                            public static readonly string RearTeethPattern = "ut_rear_teeth_pattern";
                            public static readonly string DestinationFactory = "ut_destination_factory";
                            public static readonly string DestinationOem = "ut_destination_oem";
                            public static readonly string LightingTime = "ut_lighting_time";
                            public static readonly string LightConnection = "ut_light_connection";
                            public static readonly string InstallationAngle = "ut_installation_angle";
                            public static readonly string StartMode = "ut_start_mode";
                            public static readonly string AssistPattern = "ut_assist_pattern";
                            public static readonly string RidingCharacteristic = "ut_riding_characteristic";
                            public static readonly string AssistModeBoostRatio = "ut_assist_mode_boost_ratio";
                            public static readonly string AssistModeBoostTorque = "ut_assist_mode_boost_torque";
                            public static readonly string AssistModeBoostPowerLimit = "ut_assist_mode_boost_power_limit";
                            public static readonly string AssistModeTrailRatio = "ut_assist_mode_trail_ratio";
                            public static readonly string AssistModeTrailTorque = "ut_assist_mode_trail_torque";
                            public static readonly string AssistModeTrailPowerLimit = "ut_assist_mode_trail_power_limit";
                            public static readonly string AssistModeEcoRatio = "ut_assist_mode_eco_ratio";
                            public static readonly string AssistModeEcoTorque = "ut_assist_mode_eco_torque";
                            public static readonly string AssistModeEcoPowerLimit = "ut_assist_mode_eco_power_limit";
                            public static readonly string WalkAssistPower = "ut_walk_power";
                            public static readonly string AutoGearChangeMode = "ut_auto_gear_change_mode";
                            public static readonly string AutoGearChangeAdjust = "ut_auto_gear_change_adjust";
                            public static readonly string TotalDistance = "ut_total_distance";
                            public static readonly string ShiftNumberLimit = "ut_shift_number_limit";
                        }

                        public static class Indicator
                        {
                            public static readonly string UnitName = "in_unit_name";
                            public static readonly string FirmwareVersion = "in_firmware_version";
                            public static readonly string DisplayUnits = "in_display_units";
                            public static readonly string TravelingTime = "in_traveling_time";
                            public static readonly string AverageSpeed = "in_average_speed";
                            public static readonly string MaximumSpeed = "in_maximum_speed";
                            public static readonly string RangeOverView = "in_range_overview";
                            public static readonly string Cadence = "in_cadence";
                            public static readonly string Nowtime = "in_nowtime";
                            public static readonly string BeepSetting = "in_beep_setting";
                            public static readonly string BacklightSetting = "in_backlight_setting";
                            public static readonly string DisplayLanguage = "in_display_language";
                            public static readonly string BacklightBrightness = "in_backlight_brightness";
                            public static readonly string FontColor = "in_font_color";
                        }

                        /// <summary>
                        /// IndicatorBackup uses ink_ to keep its copies of drive-unit settings
                        /// apart from the ut_ and in_ keys. TyreCircumferencegName maps to
                        /// "ink_tyre_circumference".
                        /// </summary>
                        public static class IndicatorBackup
                        {
                            public static readonly string TyreCircumferencegName = "ink_tyre_circumference";
                            public static readonly string GearShiftingType = "ink_gear_shifting_type";
                            public static readonly string Method = "ink_method";
                            public static readonly string MaximumNumberOfGears = "ink_maximum_number_gears";
                            public static readonly string NumberOfFrontGearTeeth = "ink_number_front_gear_teeth";
                            public static readonly string NumberOfRearGearTeeth = "ink_number_rear_gear_teeth";
                            public static readonly string LightConnection = "ink_light_connection";
                            public static readonly string DriveUnitInstallationAngle = "ink_drive_unit_installation_angle";
                            public static readonly string AssistPattern = "ink_assist_pattern";
                            public static readonly string ShiftNumberLimit = "ink_shift_number_limit";
                        }
                        
                        public static class Motor
                        {
                            public static readonly string UnitName = "mu_unit_name";
                            public static readonly string FirmwareVersion = "mu_firmware_version";
                            public static readonly string AdjustLevel = "mu_adjust_level";
                            public static readonly string MaximumNumberOfGearsSetteing = "mu_maximum_number_gears";
                        }

                        public static class ShiftingSwitch
                        {
                            public static readonly string UnitName = "sw_unit_name";
                            public static readonly string FirmwareVersion = "sw_firmware_version";
                            public static readonly string SwitchMode = "sw_mode";
                            public static readonly string SwitchX = "sw_x";
                            public static readonly string SwitchY = "sw_y";
                            public static readonly string SwitchZ = "sw_z";
                            public static readonly string SwitchX2 = "sw_x2";
                            public static readonly string SwitchY2 = "sw_y2";
                            public static readonly string SwitchA = "sw_a";
                        }

                        public static class Rd
                        {
                            public static readonly string UnitName = "rd_unit_name";
                            public static readonly string FirmwareVersion = "rd_firmware_version";
                            public static readonly string Speed = "rd_shift_speed";
                            public static readonly string SpeedSw = "rd_shift_speed_sw";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared static dictionary itself, not a copy, so an entry added or removed
        /// through it changes what Get(Unit, Unit) and Get(string) see for the rest of the process.
        /// </summary>
        public static IDictionary<Type, IEnumerable<WarrantyJsonDefinitionItem>> Definition => definitions;

        public static IEnumerable<WarrantyJsonDefinitionItem> DataDefinition => dataDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> AuthDefinition => authDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> AccessKeyDefinition => accessKeyDefinition;

        /// <summary>
        /// Get(Unit, Unit) selects only among unit-side lists, so the report-side lists are reached
        /// through these properties. Each call returns the same static array.
        /// </summary>
        public static IEnumerable<WarrantyJsonDefinitionItem> DuReportDataDefinition => duReportDataDefinition;
        public static IEnumerable<WarrantyJsonDefinitionItem> DuE6002Over332ReportDataDefinition => duE6002Over332ReportDataDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> DuE8000ReportDataDefinition => duE8000ReportDataDefinition;
        public static IEnumerable<WarrantyJsonDefinitionItem> DuE8000Over330ReportDataDefinition => duE8000Over330ReportDataDefinition;

        public static IEnumerable<WarrantyJsonDefinitionItem> DuE8080ReportDataDefinition => duE8080ReportDataDefinition;
        
        /// <summary>
        /// Builds the unit-side list for one unit. The tests run in order and the first match wins;
        /// 'is' also matches subclasses, so a subclass of an earlier type never reaches a later
        /// branch. Each model branch compares Version.ToInteger() with a CompatibilityConfig
        /// threshold: strictly below gives the older list, equal or above gives the newer one, and
        /// only one of the two is added. duUnit is read only in the battery branch and may be null
        /// in every other case.
        /// </summary>
        public static IEnumerable<WarrantyJsonDefinitionItem> Get(Unit unit, Unit duUnit)
        {
            var retval = new List<WarrantyJsonDefinitionItem>();

            // If a unit's integer version is one below the log-backup threshold, the six items of
            // ScE6000Under3UnitDataDefinition are added. At the threshold itself, the seven items
            // of ScE6000UnitDataDefinition are added.
            if (unit is ScE6000Unit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SC_LogBackup.ToInteger())
                {
                    retval.AddRange(ScE6000Under3UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(ScE6000UnitDataDefinition);
                }
            }
            else if(unit is ScE6010Unit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SCE6010_CadPowCal.ToInteger())
                {
                    retval.AddRange(ScE6010Under310UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(ScE6010UnitDataDefinition);
                }
            }
            else if (unit is DuE6002Unit || unit is DuE6012Unit)
            {
                // DuE6012 units share the DuE6002 lists and threshold.
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DUE6002_Destination.ToInteger())
                {
                    retval.AddRange(DuE6002UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(DuE6002Over332UnitDataDefinition);
                }
            }
            else if (unit is DuE8000Unit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern.ToInteger())
                {
                    retval.AddRange(DuE8000UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(DuE8000Over330UnitDataDefinition);
                }
            }
            else if (unit is DuE8080Unit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DUE8080_Destination.ToInteger())
                {
                    retval.AddRange(DuE8080UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(DuE8080Over332UnitDataDefinition);
                }
            }
            // SwM9050L or SwM9050L_A
            else if (unit is SwM9050LUnit || unit is SwM9050LAUnit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SwM9050L_3_3_0.ToInteger())
                {
                    retval.AddRange(SwM9050UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(SwM9050LUnitDataDefinition);
                }
            }
            // SwM8050L or SwM8050L_A
            else if (unit is SwM8050LUnit || unit is SwM8050LAUnit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SwM8050L_3_3_0.ToInteger())
                {
                    retval.AddRange(SwM8050UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(SwM8050LUnitDataDefinition);
                }
            }
            // SwE8000L or SwE8000LS
            else if (unit is SwE8000LUnit || unit is SwE8000LSUnit)
            {
                if (unit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_SwE8000L_3_3_0.ToInteger())
                {
                    retval.AddRange(SwE8000UnitDataDefinition);
                }
                else
                {
                    retval.AddRange(SwE8000Over330UnitDataDefinition);
                }
            }
            else if (duUnit != null && (unit.UnitSpec.ModelNo == ModelNames.BtE6001 || unit.UnitSpec.ModelNo == ModelNames.BtE8010 || unit.UnitSpec.ModelNo == ModelNames.BtE8020))
            {
                // The battery branch runs only when a drive unit is supplied and the battery's
                // ModelNo is BtE6001, BtE8010 or BtE8020. The threshold is taken from the drive
                // unit's firmware, not the battery's. Drive models other than the four listed
                // always get BtE6001UnitDataDefinition.
                if (duUnit.UnitSpec.ModelNo == ModelNames.DuE6000 ||
                    duUnit.UnitSpec.ModelNo == ModelNames.DuE6001 ||
                    duUnit.UnitSpec.ModelNo == ModelNames.DuE6010 ||
                    duUnit.UnitSpec.ModelNo == ModelNames.DuE6050)
                {
                    // DuE6001, DuE6010 and DuE6050 share the DuE6001 threshold; only DuE6000
                    // replaces it, on the next line.
                    var request_fw_ver = CompatibilityConfig.RequiredFirmwareVersion_DuE6001_BtItem;
                    if(duUnit.UnitSpec.ModelNo == ModelNames.DuE6000) request_fw_ver = CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BtItem;
                    if (duUnit.Version.ToInteger() < request_fw_ver.ToInteger())
                    {
                        retval.AddRange(BtE6001Under333UnitDataDefinition);
                    }
                    else
                    {
                        retval.AddRange(BtE6001UnitDataDefinition);
                    }
                }
                else
                {
                    retval.AddRange(BtE6001UnitDataDefinition);
                }
            }
            else if (definitions.ContainsKey(unit.GetType()))
            {
                // This fallback is keyed by exact runtime type: GetType() does not match base
                // classes, so a subclass needs its own dictionary entry. A unit that matches no
                // branch and no key yields an empty sequence.
                retval.AddRange(definitions[unit.GetType()]);
            }

            // An empty result comes back as Enumerable.Empty rather than the empty list, so
            // callers may receive either kind of sequence and should not cast it to List.
            return retval.Count == 0 ? Enumerable.Empty<WarrantyJsonDefinitionItem>() : retval;
        }

        /// <summary>
        /// Looks up an item by output name across the dictionary's lists only; model lists that are
        /// not dictionary values are not searched. Name.Equals is an ordinal, case-sensitive match.
        /// Each match overwrites the previous one, so the last match in dictionary enumeration
        /// order wins.
        /// </summary>
        public static WarrantyJsonDefinitionItem Get(string name)
        {
            var infoArray = definitions.Values.ToArray();

            var item = new WarrantyJsonDefinitionItem();

            foreach (var definition in infoArray)
            {
                // Items whose GetToShowValueInReport is null are skipped, so a name that has only
                // such items leaves the result unchanged.
                foreach (var u in definition.Where(u => u.Name.Equals(name) && u.GetToShowValueInReport != null).Distinct())
                {
                    // The result is a new object with five properties copied across, so setting
                    // its properties leaves the table entry unchanged.
                    item = new WarrantyJsonDefinitionItem()
                    {
                        Category = u.Category,
                        Name = u.Name,
                        Key = u.Key,
                        UnitKey = u.UnitKey,
                        GetToShowValueInReport = u.GetToShowValueInReport
                    };
                }
            }

            // With no match, the new empty item made before the loop is returned, never null.
            return item;
        }
        
        
        /// <summary>
        /// Finds the first log definition whose Key equals key in the unit's own spec and reads it
        /// for the unit's SlotNo. The null-conditional operator returns null when no definition
        /// matches, so an unknown key gives null rather than an exception.
        /// </summary>
        private static object GetUnitDataFromUnitLogDefinition(Unit unit, string key)
        {
            var item = unit.UnitSpec.UnitLogDefinitions.FirstOrDefault(i => i.Key == key);
            return item?.GetUnitLogData(unit.SlotNo);
        }

        /// <summary>
        /// Same lookup, but against the static ScE6000Unit.BackupDefinitions instead of the unit's
        /// spec, still read for this unit's SlotNo, so any Unit can be passed.
        /// </summary>
        private static object GetUnitDataFromScE6000UnitBackupLogDefinitions(Unit unit, string key)
        {
            var item = ScE6000Unit.BackupDefinitions.FirstOrDefault(i => i.Key == key);
            return item?.GetUnitLogData(unit.SlotNo);
        }

        /// <summary>
        /// The ScE6010 and ScE8000 helpers follow the same pattern; the three differ only in which
        /// static backup list they search.
        /// </summary>
        private static object GetUnitDataFromScE6010UnitBackupLogDefinitions(Unit unit, string key)
        {
            var item = ScE6010Unit.BackupDefinitions.FirstOrDefault(i => i.Key == key);
            return item?.GetUnitLogData(unit.SlotNo);
        }

        private static object GetUnitDataFromScE8000unitBackupLogDefinitions(Unit unit, string key)
        {
            var item = ScE8000Unit.BackupDefinitions.FirstOrDefault(i => i.Key == key);
            return item?.GetUnitLogData(unit.SlotNo);
        }

        /// <summary>
        /// Returns a full-charge capacity for a battery. Only BtE6000 and BtE6010 with non-null
        /// firmware at or above the CalcCycleCount threshold compute it from cycleCount, and in
        /// that case fullChargeCapacity is ignored and a null cycleCount gives null. Every other
        /// case returns fullChargeCapacity as given, or null when it has no value. unit is
        /// dereferenced first, so a null unit throws NullReferenceException.
        /// </summary>
        public static int? CalculateBatteryFullChargeCapacity(FirmwareVersion btVersion, int? cycleCount, int? fullChargeCapacity, Unit unit)
        {
            if (unit.UnitSpec.ModelNo == ModelNames.BtE6000.ToString() || unit.UnitSpec.ModelNo == ModelNames.BtE6010.ToString())
            {
                if (btVersion != null && btVersion.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_Bt_CalcCycleCount.ToInteger())
                {
                    if (cycleCount.HasValue)
                    {
                        double result = 0;
                        // cc is a double so the cubic term cannot overflow: 2000 cubed is 8e9,
                        // already more than int.MaxValue.
                        var cc = (double)cycleCount.Value;
                        if (cycleCount > CYCLE_COUNT_CALC_THRESHHOLD && cycleCount != null)
                        {
                            result = Math.Exp(CYCLE_COUNT_CALC_PARAM1 * cc);
                            // Floor drops the fraction, so both 80.14 and 80.99 become 80.
                            result = Math.Floor(CYCLE_COUNT_CALC_PARAM2 * result);
                        }
                        else
                        {
                            var param1 = CYCLE_COUNT_CALC_PARAM3 * cc * cc * cc;
                            var param2 = CYCLE_COUNT_CALC_PARAM4 * cc * cc;
                            var param3 = CYCLE_COUNT_CALC_PARAM5 * cc;
                            // Math.Round with 0 digits uses banker's rounding by default, so an
                            // exact .5 goes to the even integer: 93.5 becomes 94 and 92.5 becomes
                            // 92.
                            result = Math.Round(param1 + param2 - param3 + CYCLE_COUNT_CALC_PARAM6, 0);
                        }
                        // Large counts drive the exponential branch toward zero: 20000 gives
                        // floor(92 * exp(-4.6)) = floor(92 * 0.01005) = floor(0.925) = 0.
                        return (int)result;
                    }
                    return null;
                }
                else
                {
                    // BtE6000 and BtE6010 with older or unknown firmware fall back to the reported
                    // capacity.
                    if (fullChargeCapacity.HasValue)
                    {
                        return fullChargeCapacity.Value;
                    }
                    return null;
                }
            }
            else
            {
                // Other battery models never use the cycle-count estimate.
                if (fullChargeCapacity.HasValue)
                {
                    return fullChargeCapacity.Value;
                }
                return null;
            }
        }
    }
}
