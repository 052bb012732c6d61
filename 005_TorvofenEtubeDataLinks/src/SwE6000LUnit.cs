/*
 * Models a switch unit on a slot whose buttons are each bound to one of four condition slots
 * (SW_A, SW_B, SW_C, SW_S), packed two per byte as high and low nibbles. The abstract base builds
 * the button list from a virtual factory and adds disabled filler buttons so that each byte it
 * sends has a button behind both nibbles. It reads slot values from the device with ST_CND_GET and
 * writes them with ST_CND_SET, copying each successful result back into the button objects. A
 * write passes a button-type map through FixSwitchCondition, then slot resolution, then one of two
 * packing overloads. The concrete unit supplies three buttons, a static spec with report and log
 * hooks, and switch-type conversion to its counterpart unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Buttons and DummyButtons are fixed at construction. All later reads and writes find buttons
    /// by ConditionType across both lists, so each slot should be held by one button only:
    /// SetButtonValue updates just the first match.
    /// </summary>
    public abstract class SwitchFunctionalUnit : Unit
    {
        /// <summary>
        /// The base constructor runs the virtual CreateSwitchButtonDefinition before any derived
        /// constructor body, so overrides must not depend on derived fields. Buttons has to be
        /// assigned first because CreateDummyButtons inspects it to decide which slots need
        /// fillers.
        /// </summary>
        public SwitchFunctionalUnit(byte slotNo)
            : base(slotNo)
        {
            Buttons = CreateSwitchButtonDefinition();
            DummyButtons = CreateDummyButtons();
        }

        /// <summary>
        /// The default yields no buttons, so CreateDummyButtons adds none and SetSwitchCondition
        /// writes 0x0f to both SW_A and SW_B in the one-byte form.
        /// </summary>
        protected virtual IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return Enumerable.Empty<SwitchButton>();
        }

        public IEnumerable<SwitchButton> Buttons { get; private set; }

        /// <summary>
        /// Counts only the real buttons; the disabled fillers are excluded.
        /// </summary>
        public int ButtonCount { get { return Buttons.Count(); } }

        /// <summary>
        /// Only this class can set it, and it only ever sets it to true, after a successful
        /// ST_CND_GET.
        /// </summary>
        public bool IsButtonConditionLoaded { get; private set; }

        /// <summary>
        /// Disabled placeholder buttons. They hold the current value of slots that no real button
        /// covers, so a later write sends that value back unchanged.
        /// </summary>
        protected IEnumerable<SwitchButton> DummyButtons { get; private set; }

        public bool LoadSwitchCondition()
        {
            var allButtons = Buttons.Concat(DummyButtons);
            var buttonCount = allButtons.Count();
            // The request size depends on how many slots are in use. SwE6000LUnit has three real
            // buttons plus one filler, giving a count of 4 and a four-byte zero buffer; two or
            // fewer buttons send one byte.
            var sendData = new byte[(buttonCount <= 2) ? 1 : 4];
            var command = UnitCommandSetting.Make(SlotNo, 0x04, 0x14, sendData)
                .SetCommandName("ST_CND_GET")
                .SetReplyParamLength(1);
            var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(command);
            if (result.Result == CommunicationResult.Success)
            {
                // Byte 0 carries SW_A in the high nibble and SW_B in the low one; for example,
                // 0x46 gives SW_A = 4 and SW_B = 6.
                var swA = (byte)(result.Parameters[0] >> 4);
                var swB = (byte)(result.Parameters[0] & 0x0f);
                SetButtonValue(SwitchConditionType.SW_A, swA);
                SetButtonValue(SwitchConditionType.SW_B, swB);
                // A second reply byte, when present, carries SW_C and SW_S in the same way. A
                // one-byte reply leaves those buttons holding their previous values.
                if (1 < result.Parameters.Length)
                {
                    var sw1 = (byte)(result.Parameters[1] >> 4);
                    var sw2 = (byte)(result.Parameters[1] & 0x0f);
                    SetButtonValue(SwitchConditionType.SW_C, sw1);
                    SetButtonValue(SwitchConditionType.SW_S, sw2);
                }
                // SetButtonValue skips slots that have no button, so success is reported even when
                // some decoded values had nowhere to go.
                IsButtonConditionLoaded = true;
                return true;
            }
            else
            {
                // On failure, no button value changes and the loaded flag stays as it was.
                return false;
            }
        }

        /// <summary>
        /// Turns a button-type map into one value per slot and sends it. A slot not named in
        /// setData keeps the value held by the button on that slot, or 0x0f if there is none, so a
        /// partial map changes only the listed buttons. Each key must match a real or filler
        /// button, or First throws InvalidOperationException. Example on SwE6000LUnit with {Y:
        /// 0x07}: SW_B = 7; SW_A, SW_C and SW_S come from X, Z and the filler; the four-byte form
        /// is used because Z sits on SW_C.
        /// </summary>
        public bool SetSwitchCondition(IDictionary<SwitchButtonType, byte> setData)
        {
            var fixCondMap = FixSwitchCondition(setData);
            var allButtons = Buttons.Concat(DummyButtons);
            var setConds = new Dictionary<SwitchConditionType, byte>();
            foreach (var keyValue in fixCondMap)
            {
                var b = allButtons.First(b_ => b_.ButtonType == keyValue.Key);
                // If two requested button types share a slot, the one enumerated later overwrites
                // the earlier value.
                setConds[b.ConditionType] = keyValue.Value;
            }
            // Fills a slot only when no requested value has claimed it, so values from setData
            // always take precedence over current ones.
            Action<SwitchConditionType> f = type =>
                {
                    if (!setConds.ContainsKey(type))
                    {
                        var c = allButtons.FirstOrDefault(b => b.ConditionType == type);
                        if (c != null)
                        {
                            setConds[type] = c.ConditionValue;
                        }
                        else
                        {
                            setConds[type] = 0x0f;
                        }
                    }
                };
            f(SwitchConditionType.SW_A);
            f(SwitchConditionType.SW_B);
            bool result;
            // Fillers count here, so any unit with a SW_C or SW_S button also has both of those
            // slots backed, and the four-value overload gets complete data.
            if (allButtons.Any(b => b.ConditionType.In(SwitchConditionType.SW_C, SwitchConditionType.SW_S)))
            {
                f(SwitchConditionType.SW_C);
                f(SwitchConditionType.SW_S);
                result = SetSwitchCondition(setConds[SwitchConditionType.SW_A], setConds[SwitchConditionType.SW_B], setConds[SwitchConditionType.SW_C], setConds[SwitchConditionType.SW_S]);
            }
            else
            {
                result = SetSwitchCondition(setConds[SwitchConditionType.SW_A], setConds[SwitchConditionType.SW_B]);
            }
            return result;
        }

        /// <summary>
        /// When all four of X1, X2, Y1 and Y2 are present, an X1 value of 0 or 1 is copied onto X2,
        /// and a Y1 value of 0 or 1 onto Y2, overriding what the caller gave for them. Example:
        /// {X1: 1, X2: 5, Y1: 3, Y2: 4} becomes {X1: 1, X2: 1, Y1: 3, Y2: 4}. If any of the four
        /// keys is missing, the input is returned as is.
        /// </summary>
        private IDictionary<SwitchButtonType, byte> FixSwitchCondition(IDictionary<SwitchButtonType, byte> setData)
        {
            var result = (setData.ContainsKey(SwitchButtonType.X1) && setData.ContainsKey(SwitchButtonType.X2) &&
                setData.ContainsKey(SwitchButtonType.Y1) && setData.ContainsKey(SwitchButtonType.Y2));
            if (!result)
            {
                return setData;
            }
            var value = setData[SwitchButtonType.X1];
            var value2 = setData[SwitchButtonType.Y1];
            var isBallOn = (value == 0) || (value == 1);
            var isBallOn2 = (value2 == 0) || (value2 == 1);
            // Works on a copy so the caller's dictionary is not modified.
            var newdata = new Dictionary<SwitchButtonType, byte>(setData);
            if (isBallOn) { newdata[SwitchButtonType.X2] = value; }
            if (isBallOn2) { newdata[SwitchButtonType.Y2] = value2; }
            return newdata;
        }

        /// <summary>
        /// One-byte form for units that use only SW_A and SW_B. Button values are updated only
        /// after the device accepts the write.
        /// </summary>
        private bool SetSwitchCondition(byte swA, byte swB)
        {
            // Each value must fit in four bits. A larger swB spills into swA's nibble, and after
            // the shift the byte cast drops any bits of swA above the low four. Example: swA 0x4
            // and swB 0x6 pack to 0x46.
            var sendData = new byte[] { (byte)((swA << 4) | swB) };
            // The send-data reader turns the sent byte into a name/value pair with the byte shown
            // as two hex digits.
            var command = UnitCommandSetting.Make(SlotNo, 0x04, 0x10, sendData)
                .SetCommandName("ST_CND_SET")
                .SetSendDataParamReader(paramData => new[] { "value", string.Format("0x{0:X2}", paramData[0]) });
            var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(command);
            if (result.Result == CommunicationResult.Success)
            {
                SetButtonValue(SwitchConditionType.SW_A, swA);
                SetButtonValue(SwitchConditionType.SW_B, swB);
            }
            return result.Result == CommunicationResult.Success;
        }

        private bool SetSwitchCondition(byte swA, byte swB, byte swC, byte swS)
        {
            // Four-byte form: byte 0 packs SW_A and SW_B, byte 1 packs SW_C and SW_S, and the last
            // two bytes are sent as zero. Example: A=4, B=6, C=7, S=0 sends 46 70 00 00.
            var sendData = new byte[] { (byte)((swA << 4) | swB), (byte)((swC << 4) | swS), 0x00, 0x00 };
            var command = UnitCommandSetting.Make(SlotNo, 0x04, 0x10, sendData)
                .SetCommandName("ST_CND_SET")
                .SetSendDataParamReader(paramData => new[] { "value", string.Format("0x{0:X2} 0x{1:X2}", paramData[0], paramData[1]) });
            var result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(command);
            if (result.Result == CommunicationResult.Success)
            {
                SetButtonValue(SwitchConditionType.SW_A, swA);
                SetButtonValue(SwitchConditionType.SW_B, swB);
                SetButtonValue(SwitchConditionType.SW_C, swC);
                SetButtonValue(SwitchConditionType.SW_S, swS);
            }
            return result.Result == CommunicationResult.Success;
        }
        
        /// <summary>
        /// Writes each real button's default value. Buttons whose default is 0x0f are left out, so
        /// their slots keep their current values through SetSwitchCondition. Fillers are never
        /// included.
        /// </summary>
        public bool SetDefaultCondition()
        {
            var setData = new Dictionary<SwitchButtonType, byte>();
            foreach (var b in Buttons)
            {
                if (b.DefaultConditionValue == 0x0f)
                {
                    continue;
                }
                setData[b.ButtonType] = b.DefaultConditionValue;
            }
            return SetSwitchCondition(setData);
        }

        /// <summary>
        /// Works like SetDefaultCondition but sends the diagnosis values; the two methods differ
        /// only in which button property they read.
        /// </summary>
        public bool SetDiagnosisCondition()
        {
            var setData = new Dictionary<SwitchButtonType, byte>();
            foreach (var b in Buttons)
            {
                if (b.DiagnosisConditionValue == 0x0f)
                {
                    continue;
                }
                setData[b.ButtonType] = b.DiagnosisConditionValue;
            }
            return SetSwitchCondition(setData);
        }

        /// <summary>
        /// Finds the value in the spec's SupportConditions list and returns its paired text, or
        /// null when the value is not listed. For SwE6000LUnit, 0x06 returns "Assist Up".
        /// </summary>
        public string GetConditionText(byte conditionValue)
        {
            var spec = UnitSpec.Customize as SwitchCustomizeSpec;
            var ret = spec.SupportConditions.FirstOrDefault(t => t.Item1 == conditionValue);
            if (ret != null)
            {
                return ret.Item2;
            }
            return null;
        }

        /// <summary>
        /// Updates only the first matching button, checking real buttons before fillers. It returns
        /// false when no button holds the slot, and every caller in this class ignores that result.
        /// </summary>
        private bool SetButtonValue(SwitchConditionType condType, byte value)
        {
            var allButtons = Buttons.Concat(DummyButtons);
            foreach (var button in allButtons)
            {
                if (button.ConditionType == condType)
                {
                    button.SetCondition(value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds disabled fillers so each nibble of every byte sent has a button behind it. If SW_C
        /// or SW_S is used, it adds whichever of SW_A, SW_B and the other of that pair is missing.
        /// Otherwise, if exactly one of SW_A and SW_B is used, it adds the other. Examples: A, B, C
        /// gives a filler on S; C alone gives fillers on A, B and S; A and B together, or no
        /// buttons at all, give none.
        /// </summary>
        protected virtual IEnumerable<SwitchButton> CreateDummyButtons()
        {
            var dummyButtons = new List<SwitchButton>();
            var existSwA = Buttons.Any(b => b.ConditionType == SwitchConditionType.SW_A);
            var existSwB = Buttons.Any(b => b.ConditionType == SwitchConditionType.SW_B);
            var existSw1 = Buttons.Any(b => b.ConditionType == SwitchConditionType.SW_C);
            var existSw2 = Buttons.Any(b => b.ConditionType == SwitchConditionType.SW_S);
            if (existSw1 || existSw2)
            {
                if (!existSwA)
                {
                    var dummy = new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x00);
                    dummy.IsEnabled = false;
                    dummyButtons.Add(dummy);
                }
                if (!existSwB)
                {
                    var dummy = new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_B, 0x00);
                    dummy.IsEnabled = false;
                    dummyButtons.Add(dummy);
                }
                // The exclusive or is true only when exactly one of the pair is used, so the
                // filler goes to the missing partner.
                if (existSw1 ^ existSw2)
                {
                    var condition = ((existSw1 ? SwitchConditionType.SW_S : SwitchConditionType.SW_C));
                    var dummy = new SwitchButton(SwitchButtonType.Dummy, condition, 0x00);
                    dummy.IsEnabled = false;
                    dummyButtons.Add(dummy);
                }
            }
            else
            {
                if (existSwA ^ existSwB)
                {
                    var condition = ((existSwA ? SwitchConditionType.SW_B : SwitchConditionType.SW_A));
                    var dummy = new SwitchButton(SwitchButtonType.Dummy, condition, 0x00);
                    dummy.IsEnabled = false;
                    dummyButtons.Add(dummy);
                }
            }
            return dummyButtons;
        }
    }

    /// <summary>
    /// Concrete switch with three buttons on SW_A, SW_B and SW_C. The base adds a filler on SW_S,
    /// so reads and writes use the four-byte form.
    /// </summary>
    public class SwE6000LUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// Points the inherited spec field at the shared static spec. By this point the base
        /// constructor has already built the buttons.
        /// </summary>
        public SwE6000LUnit(byte slotNo) : base(slotNo) { spec = unitSpec; }

        /// <summary>
        /// Static access lets other classes read the switch type without an instance, as this class
        /// does with SwE6000RUnit.Spec.
        /// </summary>
        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// The third values match the entries of SupportConditions in the spec below.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new[]
                  {
                      new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x04),
                      new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x06),
                      new SwitchButton(SwitchButtonType.Z, SwitchConditionType.SW_C, 0x07),
                  };
        }

        /// <summary>
        /// Asks the device to change its switch type and returns the unit object that matches the
        /// new type. It returns this instance when the type is unchanged, and a new SwE6000RUnit on
        /// the same slot, with this unit's instance info copied over, for the counterpart type. It
        /// returns null when the command fails or the type matches neither.
        /// </summary>
        public Unit SetSwitchType(byte switchType)
        {
            var result = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
            if (result == CommunicationResult.Success)
            {
                if (switchType == UnitSpec.SwitchType)
                {
                    return this;
                }
                if (switchType == SwE6000RUnit.Spec.SwitchType)
                {
                    var newUnit = new SwE6000RUnit(SlotNo);
                    CopyInstanceInfoTo(newUnit);
                    return newUnit;
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns the counterpart's switch type, whatever the device state.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            return SwE6000RUnit.Spec.SwitchType;
        }

        /// <summary>
        /// Static spec shared by every instance. Its log lambdas read unitSpec when they are
        /// invoked, not when the initializer runs.
        /// </summary>
        private static UnitSpec unitSpec = new UnitSpec()
                 {
                     Category = UnitCategory.SW,
                     SeriesNo = 0x08,
                     UnitNo = 0x01,
                     SwitchType = 0x02,
                     ModelNo = "SW-E6000 for Assist",
                     MinimumBootloaderGenerationNo = 0x02,
                     MaxConnectCount = 6,
                     IsBleConnection = true,
                     Customize = new SwitchCustomizeSpec
                     {
                         IsAllowDuplicatedButtonSettings = false,
                         SupportConditions = new List<EtubeTuple<byte, string>>
                         {
                             EtubeTuple.Create<byte, string>(0x04, "Display/Light"),
                             EtubeTuple.Create<byte, string>(0x06, "Assist Up"),
                             EtubeTuple.Create<byte, string>(0x07, "Assist Down"),
                         },
                     },
                     RequireDflySettingVersion = FirmwareVersion.Invalid,
                     Firmware = new FirmwareSpec
                     {
                         DcasFileSpec = new FirmwareFileSpec()
                         {
                             BaseFileName = "SWE6000",
                             DownloadFileName = new[] { "SWE6000" },
                             UnitGenerationSpecs = new[]
                                                      {
                                                          new UnitGenerationInfo()
                                                          {
                                                              GenerationNo = 0x00,
                                                              SubstrateNo = 1,
                                                              BootloaderVersion = new BootloaderVersion(),
                                                              FirmwareSeriesNo = 0x08,
                                                              FirmwareUnitNo = 0x01,
                                                          },
                                                      }
                         },
                     },
                     UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                                                {
                                                    new UnitLogDefinitionItem
                                                        {
                                                            // Value 0 is reported with the shift text and any
                                                            // other value with the assist text. This unit always
                                                            // logs its own SwitchType, 0x02.
                                                            Key = "SwitchType",
                                                            UnitKey = null,
                                                            GetToShowValueInReport = (value, langName, modelNo) => value == 0 ? TextTableManager.GetCommonTextUnitLog("forShift", langName) : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                                                            GetUnitLogData = (slotNo) => unitSpec.SwitchType,
                                                        },
                                                    new UnitLogDefinitionItem
                                                        {
                                                            Key = "SwitchX",
                                                            UnitKey = null,
                                                            GetToShowValueInReport = (value, langName, modelNo) =>
                                                            {
                                                                // Maps the three supported values to localized text
                                                                // and anything else to an empty string; the Y and Z
                                                                // entries repeat the same table.
                                                                switch (value)
                                                                {
                                                                    case 0x04:
                                                                        return TextTableManager.GetCommonTextUnitLog("Display/Light", langName);
                                                                    case 0x06:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Up", langName);
                                                                    case 0x07:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Down", langName);
                                                                    default:
                                                                        return string.Empty;
                                                                }
                                                            },
                                                            GetUnitLogData = (slotNo) =>
                                                            {
                                                                // Prefers the unit registered on the slot and falls
                                                                // back to the preset connecting list. Each call
                                                                // performs a live ST_CND_GET, so each of the three
                                                                // switch keys sends its own request.
                                                                var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                                                                if (unit == null)
                                                                {
                                                                    unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                                                                }
                                                                if (!unit.LoadSwitchCondition())
                                                                {
                                                                    // A failed read yields null instead of a previously
                                                                    // cached value.
                                                                    return null;
                                                                }
                                                                // First throws if the unit on the slot has no X
                                                                // button.
                                                                var sw = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                                                                return sw.ConditionValue;
                                                            },
                                                        },
                                                    new UnitLogDefinitionItem
                                                        {
                                                            Key = "SwitchY",
                                                            UnitKey = null,
                                                            GetToShowValueInReport = (value, langName, modelNo) =>
                                                            {
                                                                switch (value)
                                                                {
                                                                    case 0x04:
                                                                        return TextTableManager.GetCommonTextUnitLog("Display/Light", langName);
                                                                    case 0x06:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Up", langName);
                                                                    case 0x07:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Down", langName);
                                                                    default:
                                                                        return string.Empty;
                                                                }
                                                            },
                                                            GetUnitLogData = (slotNo) =>
                                                            {
                                                                // Same lookup and live read as SwitchX, but this
                                                                // entry reads the Y button.
                                                                var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                                                                if (unit == null)
                                                                {
                                                                    unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                                                                }
                                                                if (!unit.LoadSwitchCondition())
                                                                {
                                                                    return null;
                                                                }
                                                                var sw = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
                                                                return sw.ConditionValue;
                                                            },
                                                        },
                                                    new UnitLogDefinitionItem
                                                        {
                                                            Key = "SwitchZ",
                                                            UnitKey = null,
                                                            GetToShowValueInReport = (value, langName, modelNo) =>
                                                            {
                                                                switch (value)
                                                                {
                                                                    case 0x04:
                                                                        return TextTableManager.GetCommonTextUnitLog("Display/Light", langName);
                                                                    case 0x06:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Up", langName);
                                                                    case 0x07:
                                                                        return TextTableManager.GetCommonTextUnitLog("Assist Down", langName);
                                                                    default:
                                                                        return string.Empty;
                                                                }
                                                            },
                                                            GetUnitLogData = (slotNo) =>
                                                            {
                                                                // Same lookup and live read as SwitchX, but this
                                                                // entry reads the Z button.
                                                                var unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
                                                                if (unit == null)
                                                                {
                                                                    unit = UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                                                                }
                                                                if (!unit.LoadSwitchCondition())
                                                                {
                                                                    return null;
                                                                }
                                                                // Z sits on SW_C, which comes from the second reply
                                                                // byte, so a one-byte reply leaves Z with whatever
                                                                // value it held before.
                                                                var sw = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.Z);
                                                                return sw.ConditionValue;
                                                            },
                                                        },
                                                }
                 };
    }
}
