/*
 * Turns warranty data objects and device units into named string values for the warranty JSON
 * payload, using static tables of WarrantyJsonDefinitionItem, each pairing an output name with a
 * lambda that casts its object argument and formats one field. There are two families of tables:
 * report-side lists that read WarrantyDataSet properties, and per-model unit lists that read
 * numbered entries of Unit.Parameters, often as a base list plus a variant for firmware at or
 * above a threshold. Get(Unit, Unit) in the other part of the class chooses one unit list by model
 * and firmware. The definitions dictionary maps a data type to its list for that method's fallback
 * and for Get(string). The constants at the top feed the battery capacity estimate.
 */
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using System;
using System.Collections.Generic;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	public static partial class WarrantyDifinitions
	{
		/// <summary>
		/// Cycle-count boundary for CalculateBatteryFullChargeCapacity: a count strictly above 559
		/// takes the exponential branch, while 559 or less, including 0, takes the cubic
		/// polynomial. Because the test is strict, exactly 559 stays on the polynomial:
		/// Math.Round(-8.7338 + 28.1233 - 39.8008 + 100) = 80.
		/// </summary>
		private const int CYCLE_COUNT_CALC_THRESHHOLD = 559;
		/// <summary>
		/// PARAM1 and PARAM2 make up the exponential branch, floor(92 * exp(-0.00023 * count)). For
		/// count 600, exp(-0.138) is about 0.8711, times 92 is about 80.14, and the floor gives 80.
		/// The curve only falls as the count grows.
		/// </summary>
		private const double CYCLE_COUNT_CALC_PARAM1 = -0.00023;
		private const int CYCLE_COUNT_CALC_PARAM2 = 92;
		/// <summary>
		/// PARAM3 to PARAM6 make up the polynomial branch, round(-0.00000005*c^3 + 0.00009*c^2 -
		/// 0.0712*c + 100), where the method subtracts the PARAM5 term. Count 0 gives exactly 100.
		/// Count 100 gives -0.05 + 0.9 - 7.12 + 100 = 93.73, which rounds to 94.
		/// </summary>
		private const double CYCLE_COUNT_CALC_PARAM3 = -0.00000005;
		private const double CYCLE_COUNT_CALC_PARAM4 = 0.00009;
		private const double CYCLE_COUNT_CALC_PARAM5 = 0.0712;
		private const int CYCLE_COUNT_CALC_PARAM6 = 100;

		/// <summary>
		/// Each item takes the output name as its first argument and a lambda that receives the
		/// source as object and casts it. The explicit cast throws InvalidCastException when the
		/// argument is any other type, so a table may only be applied to objects of the type its
		/// lambdas cast to. Items keep the order written in each array.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> authDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("UserId", x=>((WarrantyAuthData)x).UserId),
				new WarrantyJsonDefinitionItem("UserPass", x=>((WarrantyAuthData)x).UserPass)
		};
		/// <summary>
		/// Single-entry list for the access-key payload. The cast to WarrantyAccessKeyData is the
		/// only type check it makes.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> accessKeyDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("AccessKey", x=>((WarrantyAccessKeyData)x).AccessKey)
		};
		/// <summary>
		/// ProcessingDate uses a custom format string. In .NET custom formats, '/' and ':' are
		/// replaced by the current culture's date and time separators, so the text matches the
		/// pattern literally only under cultures that use those separators. HH gives a 24-hour hour
		/// and fff three digits of milliseconds.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> dataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("FrameIDNo", x=>((WarrantyAccessData)x).FrameID),
				new WarrantyJsonDefinitionItem("ProcessingDate", x=>((WarrantyAccessData)x).ProceccingDate.ToString("yyyy/MM/dd HH:mm:ss.fff")),
				new WarrantyJsonDefinitionItem("ReportData", x=>((WarrantyAccessData)x).ReportData)
		};
		/// <summary>
		/// Report-side values read from a WarrantyDataSet. Several output names differ from the
		/// property read: StartDriveDate comes from StartDriveCounter, RegistClutchAssistMode from
		/// RefAssistSpeedMode, CumulativeDriveTimeAccelerometer from CumulativeUseTimeO,
		/// CrosstalkCount from CrosstalkCountCAN and DriveForceLimitStartTimes from
		/// UnderVoltageStartTimes, so renaming a property never changes the JSON name. The 'f1'
		/// items give one decimal with the current culture's separator, so 12.36 becomes "12.4".
		/// The nullable items go through GetValueOrDefault, so a missing value is written as its
		/// type's default rather than left out.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> duReportDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("ConditionFlags", x=>((WarrantyDataSet)x).ConditionFlags.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveDistance", x=>((WarrantyDataSet)x).CumulativeDriveDistance.ToString("f1")),
				new WarrantyJsonDefinitionItem("AccumBatteryDriveTime", x=>((WarrantyDataSet)x).AccumBatteryDriveTime.ToString()),
				new WarrantyJsonDefinitionItem("ClutchCheck", x=>((WarrantyDataSet)x).ClutchCheck.ToString()),
				new WarrantyJsonDefinitionItem("SpeedSensorMagnetCheck", x=>((WarrantyDataSet)x).SpeedSensorMagnetCheck.ToString()),
				new WarrantyJsonDefinitionItem("GearPosEstimateError", x=>((WarrantyDataSet)x).GearPosEstimateError.ToString()),
				new WarrantyJsonDefinitionItem("ClutchSetting", x=>((WarrantyDataSet)x).ClutchSetting.ToString()),
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((WarrantyDataSet)x).StartDriveCounter.ToString()),
				new WarrantyJsonDefinitionItem("RegistClutchAssistMode", x=>((WarrantyDataSet)x).RefAssistSpeedMode.ToString()),
				new WarrantyJsonDefinitionItem("MaintenancePart", x=>((WarrantyDataSet)x).MaintenancePart.GetValueOrDefault().ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((WarrantyDataSet)x).CumulativeUseTimeO.GetValueOrDefault().ToString()),
				new WarrantyJsonDefinitionItem("CrosstalkCount", x=>((WarrantyDataSet)x).CrosstalkCountCAN.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPower", x=>((WarrantyDataSet)x).CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("BatteryCapacity", x=>((WarrantyDataSet)x).BatteryCapacity.ToString("f1")),
				new WarrantyJsonDefinitionItem("DeviceIDOfPowerOff", x=>((WarrantyDataSet)x).PowerOffID.GetValueOrDefault().ToString()),
				new WarrantyJsonDefinitionItem("DriveForceLimitStartTimes", x=>((WarrantyDataSet)x).UnderVoltageStartTimes.ToString())
		};
		/// <summary>
		/// DuE6000 unit values read from Unit.Parameters. ClutchCheck compares the same clutch
		/// parameter that ClutchSetting prints with 13, then lowercases the bool, so the output is
		/// "true" or "false" rather than .NET's "True" or "False". A clutch value of 13 gives
		/// ClutchCheck "true" and ClutchSetting "13".
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE6000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("ClutchCheck", x=>(((Unit)x).Parameters._1100022_Clutch == 13).ToString().ToLower()),
				new WarrantyJsonDefinitionItem("ClutchSetting", x=>((Unit)x).Parameters._1100022_Clutch.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPower", x=>((Unit)x).Parameters._1100023_CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("DriveForceLimitStartTimes", x=>((Unit)x).Parameters._1100025_UndervoltageCounter.ToString())
		};
	
		/// <summary>
		/// Report-side fields for DuE6002-family units at or above the firmware threshold. The Rev2
		/// names are distinct from CalculatedPower and BatteryCapacity in duReportDataDefinition.
		/// StartDriveDate repeats a name from that list but reads StartDriveDate2 instead of
		/// StartDriveCounter.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> duE6002Over332ReportDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((WarrantyDataSet)x).StartDriveDate2.ToString()),
				new WarrantyJsonDefinitionItem("ResetTime", x=>((WarrantyDataSet)x).ResetTime2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeMotor", x=>((WarrantyDataSet)x).CumulativeUseTime2.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPowerRev2", x=>((WarrantyDataSet)x).CalculatedPower2.ToString("f1")),
				new WarrantyJsonDefinitionItem("BatteryCapacityRev2", x=>((WarrantyDataSet)x).BatteryCapacity2.ToString("f1"))
		};
		/// <summary>
		/// Chosen by Get for DuE6002 and DuE6012 units below the DUE6002_Destination threshold. It
		/// has the same shape as the DuE6000 list but reads the 1300xxx parameters. Get adds either
		/// this list or DuE6002Over332UnitDataDefinition, never both, so ClutchCheck,
		/// ClutchSetting, CalculatedPower and DriveForceLimitStartTimes appear only below the
		/// threshold.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE6002UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("ClutchCheck", x=>(((Unit)x).Parameters._1300022_Clutch == 13).ToString().ToLower()),
				new WarrantyJsonDefinitionItem("ClutchSetting", x=>((Unit)x).Parameters._1300022_Clutch.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPower", x=>((Unit)x).Parameters._1300023_CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("DriveForceLimitStartTimes", x=>((Unit)x).Parameters._1300025_UndervoltageCounter.ToString())
		};
		/// <summary>
		/// The list used at or above the threshold. CalculatedPowerRev2 reads the same 1300023
		/// parameter that CalculatedPower reads in the list above, and BatteryCapacityRev2 reads
		/// _1100094_BatteryCapacity.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE6002Over332UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((Unit)x).Parameters._1300095_ForceDetectStart.ToString()),
				new WarrantyJsonDefinitionItem("ResetTime", x=>((Unit)x).Parameters._1300098_MomentCalibrationFinish.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeMotor", x=>((Unit)x).Parameters._1300096_MomentOnTime.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPowerRev2", x=>((Unit)x).Parameters._1300023_CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("BatteryCapacityRev2", x=>((Unit)x).Parameters._1100094_BatteryCapacity.ToString("f1"))
		};
		
		/// <summary>
		/// Report-side fields for DuE8000. E7000Catch is filled from CrosstalkCountCAN, the same
		/// property that duReportDataDefinition writes as CrosstalkCount. ErrorCode writes the
		/// default of UnitErrorCode's underlying type when that property has no value.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> duE8000ReportDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("E7000Catch", x=>((WarrantyDataSet)x).CrosstalkCountCAN.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounter", x=>((WarrantyDataSet)x).GearPositionAdjustmentCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounter", x=>((WarrantyDataSet)x).ChainGuideCounter.ToString()),
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounter", x=>((WarrantyDataSet)x).GearShiftMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((WarrantyDataSet)x).UnitErrorCode.GetValueOrDefault().ToString())
		};
		/// <summary>
		/// DuE8000 report fields for firmware at or above the threshold. SprocketCleaningPerformed
		/// here reads MaintenancePart, which duReportDataDefinition also writes under the name
		/// MaintenancePart. FrontSprocketForceApplication is the only 'f1' value in this list.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> duE8000Over330ReportDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("CranksetTorqueApplicationTime", x=>((WarrantyDataSet)x).ReversePedalingTorqueWithMore8Counter.ToString()),
				new WarrantyJsonDefinitionItem("FrontDerailDuringShiftChainCount", x=>((WarrantyDataSet)x).ErastimateFrontSprocket.ToString()),
				new WarrantyJsonDefinitionItem("FrontSprocketForceApplication", x=>((WarrantyDataSet)x).TDClearLogCounter2.ToString("f1")),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((WarrantyDataSet)x).MaintenancePart.GetValueOrDefault().ToString()),
				new WarrantyJsonDefinitionItem("Regist_CrossTalkCount", x=>((WarrantyDataSet)x).RefCrossTalkSendCount.ToString())
		};
		/// <summary>
		/// Chosen by Get for DuE8000 units below the RearTeethPattern threshold. The 1000xxx
		/// parameters are printed with plain ToString, so each value's text follows its parameter
		/// type. Get adds either this list or the Over330 list, never both.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE8000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("NumberOfTeethSprocketsUnit", x=>((Unit)x).Parameters._1000021_NumberOfTeethSprockets.ToString()),
				new WarrantyJsonDefinitionItem("E7000Catch", x=>((Unit)x).Parameters._1000026_E7000Catch.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounter", x=>((Unit)x).Parameters._1000040_GearShiftCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounter", x=>((Unit)x).Parameters._1000042_ChainShiftCounter.ToString()),
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounter", x=>((Unit)x).Parameters._1000043_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._1000047_Error.ToString())
		};
		/// <summary>
		/// Replaces the list above for DuE8000 at or above the threshold. Its five output names are
		/// the same as those in duE8000Over330ReportDataDefinition, so a unit-side value and a
		/// report-side value can be paired by name.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE8000Over330UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("CranksetTorqueApplicationTime", x=>((Unit)x).Parameters._1000408_CranksetTorque_Over_8.ToString()),
				new WarrantyJsonDefinitionItem("FrontDerailDuringShiftChainCount", x=>((Unit)x).Parameters._1000519_NumberOfTimesDissapearedInSpaceBetweenTwo.ToString()),
				new WarrantyJsonDefinitionItem("FrontSprocketForceApplication", x=>((Unit)x).Parameters._1000522_TDClearLogCounter2.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._1000317_MaintainCheckbox.ToString()),
				new WarrantyJsonDefinitionItem("Regist_CrossTalkCount", x=>((Unit)x).Parameters._1000525_RefCrossTalkSendCount.ToString())
		};
		/// <summary>
		/// Report-side fields for DuE8080. CalculatedPowerRev3 reads CalculatedPower3 and is
		/// distinct from the Rev2 name in the DuE6002 list, while BatteryCapacityRev2 reuses both
		/// the Rev2 name and BatteryCapacity2.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> duE8080ReportDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((WarrantyDataSet)x).StartDriveDate2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeMotor", x=>((WarrantyDataSet)x).CumulativeUseTime2.ToString()),
				new WarrantyJsonDefinitionItem("ResetTime", x=>((WarrantyDataSet)x).ResetTime2.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPowerRev3", x=>((WarrantyDataSet)x).CalculatedPower3.ToString("f1")),
				new WarrantyJsonDefinitionItem("BatteryCapacityRev2", x=>((WarrantyDataSet)x).BatteryCapacity2.ToString("f1"))
		};
		/// <summary>
		/// DuE8080 unit fields below the destination threshold. ClutchCheck uses the same
		/// comparison with 13 and the same lowercase output as the DuE6000 and DuE6002 lists, here
		/// against the 2200022 parameter.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE8080UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("ClutchCheck", x=>(((Unit)x).Parameters._2200022_Clutch == 13).ToString().ToLower()),
				new WarrantyJsonDefinitionItem("ClutchSetting", x=>((Unit)x).Parameters._2200022_Clutch.ToString()),
				new WarrantyJsonDefinitionItem("DriveForceLimitStartTimes", x=>((Unit)x).Parameters._2200025_UndervoltageCounter.ToString())
		};
		/// <summary>
		/// Get uses this list instead of the one above once a DuE8080 unit's firmware reaches the
		/// threshold, so the clutch and undervoltage items are not in the returned list. Its five
		/// names match duE8080ReportDataDefinition one for one.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> DuE8080Over332UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((Unit)x).Parameters._2200095_ForceDetectStart.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeMotor", x=>((Unit)x).Parameters._2200096_MomentOnTime.ToString()),
				new WarrantyJsonDefinitionItem("ResetTime", x=>((Unit)x).Parameters._2200098_MomentCalibrationFinish.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPowerRev3", x=>((Unit)x).Parameters._2200023_CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("BatteryCapacityRev2", x=>((Unit)x).Parameters._2200097_BatteryCapacity.ToString("f1"))
		};

		/// <summary>
		/// BtE6000 battery fields. CalculatedPower and DeviceIDOfPowerOff are names also used in
		/// duReportDataDefinition, but here they are read from 1100xxx unit parameters.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> BtE6000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((Unit)x).Parameters._1100099_DriveDateStart.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPower", x=>((Unit)x).Parameters._1100023_CalculatedPower.ToString("f1")),
				new WarrantyJsonDefinitionItem("DeviceIDOfPowerOff", x=>((Unit)x).Parameters._1100028_OffMainCombine.ToString())
		};
		/// <summary>
		/// Chosen by Get for BtE6001, BtE8010 and BtE8020 batteries paired with a drive unit,
		/// unless that drive unit is a DuE6000, DuE6001, DuE6010 or DuE6050 below its battery-item
		/// threshold. CalculatedPower is taken from the 1800007 parameter with one decimal.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> BtE6001UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("StartDriveDate", x=>((Unit)x).Parameters._1800006_StartDriveDate.ToString()),
				new WarrantyJsonDefinitionItem("CalculatedPower", x=>((Unit)x).Parameters._1800007_MomentMagnification.ToString("f1")),
				new WarrantyJsonDefinitionItem("DeviceIDOfPowerOff", x=>((Unit)x).Parameters._1800009_PowerSource.ToString())
		};
		/// <summary>
		/// Used by Get instead of the list above when the paired drive unit's firmware is below the
		/// threshold. It holds only DriveForceLimitStartTimes, so in that case StartDriveDate,
		/// CalculatedPower and DeviceIDOfPowerOff are not in the returned list.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> BtE6001Under333UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("DriveForceLimitStartTimes", x=>((Unit)x).Parameters._1800008_WarningSetTime.ToString())
		};
		/// <summary>
		/// Single battery-capacity item from the 1200031 parameter, formatted with one decimal.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> BtOthersUnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("BatteryCapacity", x=>((Unit)x).Parameters._1200031_BatteryCapacity.ToString("f1"))
		};
		
		/// <summary>
		/// ScE6000 fields for firmware below the log-backup threshold. Compared with
		/// ScE6000UnitDataDefinition, the same 1900022 parameter is written as
		/// NumberOfTeethSprocketsUnit instead of FirstGearShiftTimingSprocketSize, and
		/// CumulativeDriveTimeAccelerometer is absent. Get adds exactly one of the two lists.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> ScE6000Under3UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("NumberOfTeethSprocketsUnit", x=>((Unit)x).Parameters._1900022_NumberOfTeethSprockets.ToString()),
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._1900023_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._1900024_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._1900027_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._1900025_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._1900026_Error.ToString())
		};
		/// <summary>
		/// Current ScE6000 list. It adds the 1900042 accelerometer time and renames the sprocket
		/// item, and its other five entries match the list above in both name and source.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> ScE6000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("FirstGearShiftTimingSprocketSize", x=>((Unit)x).Parameters._1900022_NumberOfTeethSprockets.ToString()),
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._1900023_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._1900024_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._1900027_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._1900042_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._1900025_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._1900026_Error.ToString())
		};
		/// <summary>
		/// ScE6010 below the CadPowCal threshold. It reads the same 1600022 parameter as
		/// ScE6010UnitDataDefinition and differs only in the output name.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> ScE6010Under310UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("NumberOfTeethSprocketsUnit", x=>((Unit)x).Parameters._1600022_NumberOfTeethSprockets.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> ScE6010UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("FirstGearShiftTimingSprocketSize", x=>((Unit)x).Parameters._1600022_NumberOfTeethSprockets.ToString())
		};

		/// <summary>
		/// Reads the 1600022 parameter, the same one both ScE6010 lists read, under the
		/// FirstGearShiftTimingSprocketSize name.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> ScE8000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("FirstGearShiftTimingSprocketSize", x=>((Unit)x).Parameters._1600022_NumberOfTeethSprockets.ToString())
		};
		

		/// <summary>
		/// From here on, the Mu, Sw and Rd lists reuse one set of output names
		/// (GearShiftMotorStatusCounterUnit, CumulativeGearShiftCounterUnit,
		/// CumulativeChainShiftCounterUnit, CumulativeDriveTimeAccelerometer,
		/// SprocketCleaningPerformed, ErrorCode) and differ only in their model-specific parameter
		/// numbers. SwS705 and SwE8000 leave out the accelerometer time, and SwE8000Over330 uses
		/// names of its own.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> MuS705UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._2300023_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._2300024_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._2300026_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._2300042_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._2300025_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._2300028_Error.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwS705UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3400008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3400009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3400017_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3400010_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3400011_Error.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwE6000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3100008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3100009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3100017_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._3100010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3100018_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3100011_Error.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwE6010LUnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._4100008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._4100009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._4100011_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._4100010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._4100012_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._4100013_Error.ToString())
		};
		/// <summary>
		/// Used by Get for SwM9050L and SwM9050L_A units below the SwM9050L threshold, reading the
		/// 3200xxx parameters. At or above the threshold, Get switches to
		/// SwM9050LUnitDataDefinition and its 4200xxx parameters.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwM9050UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3200008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3200009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3200017_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._3200010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3200018_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3200011_Error.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwM9050LUnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._4200008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._4200009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._4200011_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._4200010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._4200012_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._4200013_Error.ToString())
		};
		/// <summary>
		/// Used by Get for SwM8050L and SwM8050L_A below their threshold, reading the 3300xxx
		/// parameters. At or above it, SwM8050LUnitDataDefinition with the 4300xxx parameters is
		/// used instead.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwM8050UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3300008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3300009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3300017_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._3300010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3300018_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3300011_Error.ToString())
		};
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwM8050LUnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._4300008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._4300009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._4300011_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._4300010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._4300012_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._4300013_Error.ToString())
		};
		/// <summary>
		/// Used by Get for SwE8000L and SwE8000LS below their threshold. It reads 3200xxx
		/// parameters, the same prefix as SwM9050UnitDataDefinition.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwE8000UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3200008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3200009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3200017_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3200010_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3200011_Error.ToString())
		};
		/// <summary>
		/// At or above the threshold, Get adds only this list for SwE8000L and SwE8000LS, so none
		/// of the gear, chain, cleaning or error counters from the list above are returned. Its
		/// names carry _Sw or Sw8000 endings, unlike the shared names in the other switch lists.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> SwE8000Over330UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("NumberOfTeethSprocketsSw8000Unit", x=>((Unit)x).Parameters._3200026_SprocketSize.ToString()),
				new WarrantyJsonDefinitionItem("ExternalShiftSW_GearPositionCounter", x=>((Unit)x).Parameters._3200100_ExternalSWCounter.ToString()),
				new WarrantyJsonDefinitionItem("ExternalShiftSW_ChainPositionCounter", x=>((Unit)x).Parameters._3200101_ExternalSWChainCounter.ToString()),
				new WarrantyJsonDefinitionItem("FrontDerailDuringShiftChainCount_Sw", x=>((Unit)x).Parameters._3200029_ErastimateFrontSprocket.ToString()),
				new WarrantyJsonDefinitionItem("CrankForceApplied_Sw", x=>((Unit)x).Parameters._3200087_CranksetTorque_Over_8.ToString())
		};
		/// <summary>
		/// RdM9050 values from the 3800xxx parameters, under the same six names as the other
		/// shifting lists.
		/// </summary>
		private static readonly IEnumerable<WarrantyJsonDefinitionItem> RdM9050UnitDataDefinition = new WarrantyJsonDefinitionItem[]{
				new WarrantyJsonDefinitionItem("GearShiftMotorStatusCounterUnit", x=>((Unit)x).Parameters._3800008_GearMotorStatusCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeGearShiftCounterUnit", x=>((Unit)x).Parameters._3800009_ChangeCounter.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeChainShiftCounterUnit", x=>((Unit)x).Parameters._3800015_ChainfallCounter2.ToString()),
				new WarrantyJsonDefinitionItem("CumulativeDriveTimeAccelerometer", x=>((Unit)x).Parameters._3800010_OngeserierungTimeCounter.ToString()),
				new WarrantyJsonDefinitionItem("SprocketCleaningPerformed", x=>((Unit)x).Parameters._3800016_CleanCounter.ToString()),
				new WarrantyJsonDefinitionItem("ErrorCode", x=>((Unit)x).Parameters._3800011_Error.ToString())
		};
	
		/// <summary>
		/// Maps a data type to its list, for Get(Unit, Unit)'s fallback and for Get(string). Field
		/// initializers in this file run in textual order, so the lists used here must stay above
		/// it, and a repeated key makes the initializer's Add throw during type initialization.
		/// Lambdas cast to their own type, not to the key: Unit for the UnitInfo entry and
		/// WarrantyTrouble for WarrantyAccessDataUnitModel. For SuggestLabelId, a null
		/// AutoJudgeEvent or an EventId of 0 gives null and EventId 7 gives "7". A null EventId
		/// fails the == 0 test and is written as "0".
		/// </summary>
		private static readonly IDictionary<Type, IEnumerable<WarrantyJsonDefinitionItem>> definitions = new Dictionary<Type, IEnumerable<WarrantyJsonDefinitionItem>>(){
				{
						typeof(WarrantyAuthData), WarrantyDifinitions.authDefinition
				},
				{
						typeof(WarrantyAccessKeyData), WarrantyDifinitions.accessKeyDefinition
				},
				{
						typeof(WarrantyAccessData), WarrantyDifinitions.dataDefinition
				},
				{
						typeof(WarrantyDataSet), WarrantyDifinitions.duReportDataDefinition
				},
				{
						typeof(WarrantyAccessDataModel.WarrantyAccessDataUnitModel.UnitInfo), new WarrantyJsonDefinitionItem[]{
								new WarrantyJsonDefinitionItem("Type", x=>((Unit)x).BikeModel),
								new WarrantyJsonDefinitionItem("Date", x=>((Unit)x).ProcessDate.ToString("yyyy/MM/dd HH:mm:ss.fff"))
						}
				},
				{
						typeof(Unit), new WarrantyJsonDefinitionItem[]{
								new WarrantyJsonDefinitionItem("Address", x=>((Unit)x).Parameters._1100000_UnitIdentificationCode.ToString()),
								new WarrantyJsonDefinitionItem("FirmwareVersion", x=>((Unit)x).Parameters._1100006_FirmwareVersion.ToString().Trim()),
								new WarrantyJsonDefinitionItem("AccumBatteryDriveTime", x=>((Unit)x).Parameters._1100007_AccumBatteryDriveTime.ToString()),
								new WarrantyJsonDefinitionItem("CumulativeDriveDistance", x=>((Unit)x).Parameters._1100017_CumulativeDriveDistanceInt.ToString()),
								new WarrantyJsonDefinitionItem("Regist_CrossTalkCount", x=>((Unit)x).Parameters._1100028_RefCrossTalkSendCount.ToString()),
								new WarrantyJsonDefinitionItem("FrontDerailDuringShiftChainCount_Du", x=>((Unit)x).Parameters._1100033_ErastimateFrontSprocket.ToString()),
								new WarrantyJsonDefinitionItem("CrankForceApplied_Du", x=>((Unit)x).Parameters._1100082_CranksetTorque_Over_8.ToString())
						}
				},
				{
						typeof(WarrantyAccessDataModel.WarrantyAccessDataUnitModel), new WarrantyJsonDefinitionItem[]{
								new WarrantyJsonDefinitionItem("EventCrankRevolutions", x=>((WarrantyTrouble)x).EventCrankRevolutions.ToString()),
								new WarrantyJsonDefinitionItem("CumulativeCrankRevolutions", x=>((WarrantyTrouble)x).CumulativeCrankRevolutions.ToString())
						}
				},
				{
						typeof(WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel), new WarrantyJsonDefinitionItem[]{
								new WarrantyJsonDefinitionItem("SuggestLabelId", x=>(((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel)x).AutoJudgeEvent==null || (((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel)x).AutoJudgeEvent.EventId == 0)) ? null : ((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel)x).AutoJudgeEvent.EventId.GetValueOrDefault().ToString()),
								new WarrantyJsonDefinitionItem("Suggest", x=>((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel)x).AutoJudgeEvent == null ? null : ((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.SuggestModel)x).AutoJudgeEvent.ReportContents)
						}
				},
				{
						typeof(WarrantyAccessDataModel.WarrantyAccessDataUnitModel.JudgeModel), new WarrantyJsonDefinitionItem[]{
								new WarrantyJsonDefinitionItem("JudgeUI", x=>((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.JudgeModel)x).Judge.ToString()),
								new WarrantyJsonDefinitionItem("ManualJudgeUI", x=>((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.JudgeModel)x).ManualJudge.ToString()),
								new WarrantyJsonDefinitionItem("FinalStatusUI", x=>((WarrantyAccessDataModel.WarrantyAccessDataUnitModel.JudgeModel)x).UIJudge.ToString())
						}
				}
		};

		/// <summary>
		/// Twenty-four two-character names, each a letter followed by a digit, kept in the order
		/// listed.
		/// </summary>
		public static readonly string[] FirmwareVersionNameList = new string[] {
				"B1",
				"B2",
				"B3",
				"B4",
				"D1",
				"D3",
				"D4",
				"F1",
				"F2",
				"F3",
				"F4",
				"G1",
				"G2",
				"G3",
				"G4",
				"K1",
				"K2",
				"K3",
				"K4",
				"L1",
				"L2",
				"L3",
				"L4",
				"M1" };
	}
}
