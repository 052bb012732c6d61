/*
 * Describes the right-hand SW-M9050 switch and how its button assignments are read for the unit
 * log. A static UnitSpec holds the model number, the four shift conditions it can assign, the
 * firmware file data and the log definitions. The static constructor finishes that spec after the
 * field initializer has created it. Each instance attaches the shared spec to a slot and defines
 * four buttons. Log readers load the switch conditions of the unit at a slot and return one
 * button's condition value, and matching formatters turn that value back into localized text.
 */
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unlike the left-hand unit, this class carries no switch type and does not implement
    /// ISwitchTypeVariable, so it has no variant-swapping behavior.
    /// </summary>
    public class SwM9050RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// This spec is shared by every instance and exposed through Spec. SeriesNo 9 and UnitNo 1
        /// match the left-hand unit, and only PartNo (2) and ModelNo set it apart.
        /// SupportConditions lists only the front and rear shift conditions 0 to 3. There are no
        /// Firmer or Softer entries.
        /// </summary>
        static UnitSpec unitSpec = new UnitSpec
        {
            Category = UnitCategory.SW,
            SeriesNo = 9,
            UnitNo = 1,

            PartNo = 2,
            ModelNo = "SW-M9050-R",

            MinimumBootloaderGenerationNo = 2,
            MaxConnectCount = 6,
            IsBleConnection = true,

            Customize = new SwitchCustomizeSpec
            {
                SupportConditions = new List<Commons.EtubeTuple<byte, string>>
                {
                    Commons.EtubeTuple.Create<byte, string>(0, "Front Shift Up"),
                    Commons.EtubeTuple.Create<byte, string>(1, "Front Shift Down"),
                    Commons.EtubeTuple.Create<byte, string>(2, "Rear Shift Up"),
                    Commons.EtubeTuple.Create<byte, string>(3, "Rear Shift Down"),
                }
            },

            RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM9050_DFly,
        };

        /// <summary>
        /// The field initializer has already run, so the firmware entry below can copy SeriesNo and
        /// UnitNo (9 and 1) from unitSpec. It points at the same "SWM9050" base and download file
        /// names as the left-hand unit.
        /// </summary>
        static SwM9050RUnit()
        {
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SWM9050",
                    DownloadFileName = new string[] { "SWM9050" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    },
                },
            };

            // Four log entries are defined, one per button: X1, Y1, X2 and Y2. None has a
            // LogEnableVersion, and there is no switch-type entry.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    Key = "SwitchX1",
                    UnitKey = null,
                    GetToShowValueInReport = (value,langName,modelNo) =>
                    {
                        // Besides the four supported shift values, the X1 and Y1 formatters map 10
                        // to 13 to the D-FLY channel texts. Every other byte, including 8 and 9,
                        // falls to the default and becomes an empty string.
                        switch (value)
                        {
                            case 0:
                                return TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName);
                            case 1:
                                return TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName);
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                            case 10:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                            case 11:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                            case 12:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                            case 13:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                            default:
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        // Only the unit currently registered at the slot is looked up. There is no
                        // fallback to the preset list, so a slot holding something other than a
                        // SwitchFunctionalUnit leaves unit as null.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                        if (!unit.LoadSwitchCondition())
                            return null;

                        // LINQ First throws when no button of the requested type exists. The four
                        // definitions in CreateSwitchButtonDefinition cover X1, X2, Y1 and Y2.
                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X1);
                        return target.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key = "SwitchY1",
                    UnitKey = null,
                    GetToShowValueInReport = (value,langName,modelNo) =>
                    {
                        switch (value)
                        {
                            case 0:
                                return TextTableManager.GetCommonTextUnitLog("Front Shift Up", langName);
                            case 1:
                                return TextTableManager.GetCommonTextUnitLog("Front Shift Down", langName);
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                            case 10:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                            case 11:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                            case 12:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                            case 13:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                            default:
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y1);
                        return target.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key = "SwitchX2",
                    UnitKey = null,
                    GetToShowValueInReport = (value,langName,modelNo) =>
                    {
                        // X2 and Y2 have no front-shift cases, so a logged 0 or 1 is reported as
                        // an empty string. Only the rear-shift values 2 and 3 and the D-FLY values
                        // 10 to 13 produce text.
                        switch (value)
                        {
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                            case 10:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                            case 11:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                            case 12:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                            case 13:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                            default:
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X2);
                        return target.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key = "SwitchY2",
                    UnitKey = null,
                    GetToShowValueInReport = (value,langName,modelNo) =>
                    {
                        switch (value)
                        {
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                            case 10:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                            case 11:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                            case 12:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                            case 13:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                            default:
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y2);
                        return target.ConditionValue;
                    },
                },
            };
        }

        /// <summary>
        /// Each instance takes the shared static spec, so all right-hand units on any slot report
        /// the same model data.
        /// </summary>
        public SwM9050RUnit(byte slotNo) : base(slotNo) { spec = unitSpec; }

        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// This uses the same button-to-condition pairing as the left-hand unit (X1 to SW_A, X2 to
        /// SW_C, Y1 to SW_B, Y2 to SW_S). The third argument is 2 for the X buttons and 3 for the Y
        /// buttons, where the left unit uses 1 and 0.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new[]
            {
                new SwitchButton(SwitchButtonType.X1, SwitchConditionType.SW_A, 2),
                new SwitchButton(SwitchButtonType.X2, SwitchConditionType.SW_C, 2),
                new SwitchButton(SwitchButtonType.Y1, SwitchConditionType.SW_B, 3),
                new SwitchButton(SwitchButtonType.Y2, SwitchConditionType.SW_S, 3),
            };
        }
    }
}
