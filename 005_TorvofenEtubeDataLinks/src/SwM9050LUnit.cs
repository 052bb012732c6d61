/*
 * Describes the left-hand SW-M9050 switch in its "for Shift" variant and how to read and change
 * it. A static UnitSpec carries the model's identity, the assignable button functions, its
 * firmware file data and its unit-log entries. The static constructor fills in the firmware and
 * log parts after the spec exists. Each instance binds that shared spec to a slot and defines four
 * buttons. Log readers fetch the live or preset unit for a slot and read one button's condition
 * value; report formatters turn that byte back into localized text. SetSwitchType writes a new
 * switch type to the device and returns either this object or a replacement SwM9050LAUnit object.
 */
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ISwitchTypeVariable is implemented through SetSwitchType and GetOppositionSwitchValue, which
    /// let this unit be swapped with its SwM9050LAUnit counterpart on the same slot.
    /// </summary>
    public class SwM9050LUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// All instances share this single static spec, and the public Spec property returns it.
        /// Anything that mutates it affects every SwM9050LUnit. SwitchType 0 is the value that
        /// SetSwitchType compares against and that the SwitchType log entry reports.
        /// SupportConditions pairs each assignable condition byte with its label: 0 to 3 are the
        /// shift functions and 8 and 9 are Firmer and Softer.
        /// </summary>
        static UnitSpec unitSpec = new UnitSpec
        {
            Category = UnitCategory.SW,
            SeriesNo = 9,
            UnitNo = 1,

            PartNo = 1,
            SwitchType = 0,
            ModelNo = "SW-M9050-L for Shift",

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
                    Commons.EtubeTuple.Create<byte, string>(8, "Firmer"),
                    Commons.EtubeTuple.Create<byte, string>(9, "Softer"),
                }
            },

            RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM9050_DFly,
        };

        /// <summary>
        /// C# runs the field initializer above before this body, so unitSpec already exists and its
        /// SeriesNo and UnitNo are set when they are read here.
        /// </summary>
        static SwM9050LUnit()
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
                            // FirmwareSeriesNo and FirmwareUnitNo are copied from the spec, so
                            // they come out as 9 and 1.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    },
                },
            };

            // There are five log entries: the switch type, then X1, Y1, X2 and Y2. Each entry
            // pairs GetUnitLogData, which reads a byte for a slot, with GetToShowValueInReport,
            // which turns that byte into localized report text.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    // This is the only entry with a LogEnableVersion. Its GetUnitLogData ignores
                    // the slot and returns the static spec's SwitchType, which is always 0 for
                    // this class. The formatter therefore resolves "forShift", and any nonzero
                    // value would resolve "forAssist".
                    Key= "SwitchType",
                    UnitKey = null,
                    LogEnableVersion = CompatibilityConfig.RequiredFirmwareVersion_SwM9050L_3_3_0,
                    GetToShowValueInReport = (value, langName, modelNo)
                        => value == 0
                            ? TextTableManager.GetCommonTextUnitLog("forShift",langName)
                            : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                    GetUnitLogData = slotNo => unitSpec.SwitchType,
                },
                new UnitLogDefinitionItem
                {
                    Key = "SwitchX1",
                    UnitKey = null,
                    GetToShowValueInReport = (value,langName,modelNo) =>
                    {
                        // The X1 and Y1 formatters also accept 10 to 13, the D-FLY channels, which
                        // are not in SupportConditions. For example, a logged 11 shows the "D-FLY
                        // Ch2" text.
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
                            case 8:
                                return TextTableManager.GetCommonTextUnitLog("Firmer", langName);
                            case 9:
                                return TextTableManager.GetCommonTextUnitLog("Softer", langName);
                            case 10:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch1", langName);
                            case 11:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch2", langName);
                            case 12:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch3", langName);
                            case 13:
                                return TextTableManager.GetCommonTextUnitLog("D-FLY Ch4", langName);
                            default:
                                // Any byte without a case, such as 4 to 7, is reported as an empty
                                // string rather than as an error.
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = slotNo =>
                    {
                        // The `as` casts give null for a unit that is not a SwitchFunctionalUnit,
                        // so the ?? falls back to the first preset entry with the same slot
                        // number.
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit; // Uploadの直後だとまだ未接続扱いになっているので、Presetされたものから取得する
                        // When the switch conditions cannot be loaded, the entry yields null
                        // instead of a stale button value.
                        if (!unit.LoadSwitchCondition())
                            return null;

                        // LINQ First throws if no button has this type, so this depends on the X1
                        // button created in CreateSwitchButtonDefinition being present in Buttons.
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
                            case 8:
                                return TextTableManager.GetCommonTextUnitLog("Firmer", langName);
                            case 9:
                                return TextTableManager.GetCommonTextUnitLog("Softer", langName);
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
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit; // Uploadの直後だとまだ未接続扱いになっているので、Presetされたものから取得する
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y1);
                        return target.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key= "SwitchX2",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) =>
                    {
                        // The X2 and Y2 formatters have no case for 0 or 1. A front-shift value
                        // logged for these buttons, for example 1, is shown as an empty string.
                        switch (value)
                        {
                            case 2:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Up", langName);
                            case 3:
                                return TextTableManager.GetCommonTextUnitLog("Rear Shift Down", langName);
                            case 8:
                                return TextTableManager.GetCommonTextUnitLog("Firmer", langName);
                            case 9:
                                return TextTableManager.GetCommonTextUnitLog("Softer", langName);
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
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit; // Uploadの直後だとまだ未接続扱いになっているので、Presetされたものから取得する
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
                            case 8:
                                return TextTableManager.GetCommonTextUnitLog("Firmer", langName);
                            case 9:
                                return TextTableManager.GetCommonTextUnitLog("Softer", langName);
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
                        var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit; // Uploadの直後だとまだ未接続扱いになっているので、Presetされたものから取得する
                        if (!unit.LoadSwitchCondition())
                            return null;

                        var target = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y2);
                        return target.ConditionValue;
                    },
                },
            };
        }

        /// <summary>
        /// Assigning the shared static spec here is what ties each instance to this model's data.
        /// </summary>
        public SwM9050LUnit(byte slotNo) : base(slotNo) { spec = unitSpec; }

        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// One button is defined for each of X1, X2, Y1 and Y2, and each gets its own
        /// SwitchConditionType. The X buttons take 1 as the third argument and the Y buttons take
        /// 0.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new []
            {
                new SwitchButton(SwitchButtonType.X1, SwitchConditionType.SW_A, 1),
                new SwitchButton(SwitchButtonType.X2, SwitchConditionType.SW_C, 1),
                new SwitchButton(SwitchButtonType.Y1, SwitchConditionType.SW_B, 0),
                new SwitchButton(SwitchButtonType.Y2, SwitchConditionType.SW_S, 0),
            };
        }

        /// <summary>
        /// This is false while Version is null. Otherwise it is true once the firmware version
        /// compares equal to or above the 3.2.0 requirement constant.
        /// </summary>
        public bool IsSupportedVersionToSusSetting { get => Version != null && Version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SwM9050L_3_2_0) >= 0; }
        /// <summary>
        /// Sends the switch type to the slot and judges success only by a CommunicationResult.OK
        /// reply. When the write succeeds with this class's own type (0), the same object comes
        /// back. A failed write, or a successful write of a value that matches neither spec,
        /// returns null, so callers must handle a null Unit.
        /// </summary>
        public Unit SetSwitchType(byte switchType)
        {
            var result = (CommunicationResult.OK == EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType));
            if (result && switchType == this.UnitSpec.SwitchType) // 同じとき
                return this;

            // The slot now holds the opposite variant, so a new SwM9050LAUnit is built for the
            // same slot and this unit's instance information is copied into it. That new object is
            // returned in place of this one.
            if (result && switchType == SwM9050LAUnit.Spec.SwitchType) // 反対が書けた時
            {
                var newUnit = new SwM9050LAUnit(SlotNo);
                this.CopyInstanceInfoTo(newUnit);
                return newUnit;
            }
            return null;
        }
        /// <summary>
        /// Returns the LA spec's switch type every time, whatever the current device state or
        /// version.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            return SwM9050LAUnit.Spec.SwitchType;
        }
    }
}
