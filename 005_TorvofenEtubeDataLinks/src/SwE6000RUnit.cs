/*
 * Defines the SW-E6000 switch in its for-shift setting: a static UnitSpec shared by every
 * instance, three buttons X, Y and Z with default operations, and log items for the switch type
 * and for each button's assignment. The log items turn stored values into localized report text,
 * and they fetch current values by loading the switch condition from the unit found at a slot.
 * SetSwitchType sends the new type to the unit and on success returns either this object or a new
 * SwE6000LUnit carrying this instance's info, so callers must continue with the returned object.
 */
using System.Collections.Generic;
using System.Linq;

using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public class SwE6000RUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// Built once by the static constructor; every instance points its spec at this same
        /// object.
        /// </summary>
        static UnitSpec unitSpec;

        static public UnitSpec Spec
        {
            get { return unitSpec; }
        }

        static SwE6000RUnit()
        {
            // SupportConditions lists the three operations this variant offers, each paired with
            // its text key; they match the defaults given to the buttons in
            // CreateSwitchButtonDefinition.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 8,
                UnitNo = 1,
                SwitchType = (byte)SwitchType.ForShift,
                ModelNo = "SW-E6000 for Shift",
                MinimumBootloaderGenerationNo = 2,
 
 
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    IsAllowDuplicatedButtonSettings = false,
                    SupportConditions = new List<EtubeTuple<byte, string>>
                {
                    EtubeTuple.Create((byte)SwitchOperation.PedalX, SwitchOperationText.Display),
                    EtubeTuple.Create((byte)SwitchOperation.RearShiftUp, SwitchOperationText.RearShiftUp),
                    EtubeTuple.Create((byte)SwitchOperation.RearShiftDown, SwitchOperationText.RearShiftDown)
                }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_SwE6000_DFly,
            };

            // Assigned after unitSpec exists because the generation entry reads unitSpec.SeriesNo
            // and unitSpec.UnitNo; SWE6000 is both the base file name and the download file name.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SWE6000",
                    DownloadFileName = new string[] { "SWE6000", },
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo {
							GenerationNo = 0,
							SubstrateNo = 1,
							BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
						},
					},
                },
            };

            // インスタンス作成先のクラスから参照したいものをここにセット
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                new UnitLogDefinitionItem
                {
                    Key = "SwitchType",
                    UnitKey = null,     // ここで接続Unitを見てはいけない
                    GetToShowValueInReport = (value, langName, modelNo)=>
                    {
                        // ForShift maps to the forShift text; every other value, including
                        // unexpected ones, is shown as forAssist.
                        if(value == (int)SwitchType.ForShift)
                        {
                            return TextTableManager.GetCommonTextUnitLog("forShift", langName);
                        }
                        else
                        {
                            return TextTableManager.GetCommonTextUnitLog("forAssist", langName);
                        }
                    },
                    GetUnitLogData = (slotNo)=>
                    {
                        // Reports the type stored in this class's spec rather than a value read
                        // from the unit, and ignores slotNo; because the spec sets SwitchType to
                        // ForShift, this yields that value.
                        byte? switchType = unitSpec.SwitchType;
                        return switchType == null ? null : (long?)switchType;
                    },
                },


                new UnitLogDefinitionItem
                {
                    Key = "SwitchX",
                    UnitKey = null,     // ここで接続Unitを見てはいけない
                    GetToShowValueInReport = (value, langName, modelNo)=>
                    {
                        // The three offered operations map to their own text keys, 0x0a to 0x0d
                        // map to the four DflyCh texts, and anything else becomes an empty string.
                        switch (value)
                        {
                            case (int)SwitchOperation.PedalX:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.Display, langName);
                            case (int)SwitchOperation.RearShiftUp:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftUp, langName);
                            case (int)SwitchOperation.RearShiftDown:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftDown, langName);
                            case 0x0a:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh1, langName);
                            case 0x0b:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh2, langName);
                            case 0x0c:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh3, langName);
                            case 0x0d:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh4, langName);
                            default:
                                // こっちは空文字に潰す
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = (slotNo)=>
                    {
                        // Takes the unit registered at slotNo, or else the first preset connecting
                        // unit with that slot, and expects it to be a SwitchFunctionalUnit.
                        var su = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                        // LoadSwitchCondition fills the buttons from the unit; when it fails the
                        // item has no value and null is returned.
                        if(su.LoadSwitchCondition() == false)
                        {
                            return null;
                        }
                        // First throws InvalidOperationException if no button of type X exists; a
                        // unit of this class defines one in CreateSwitchButtonDefinition.
                        var sb = su.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        // The button's assigned operation code becomes the stored value that
                        // GetToShowValueInReport later turns into text.
                        return (long)sb.ConditionValue;
                    },
                },


                new UnitLogDefinitionItem
                {
                    Key = "SwitchY",
                    UnitKey = null,     // ここで接続Unitを見てはいけない
                    GetToShowValueInReport = (value, langName, modelNo)=>
                    {
                        // Same table as SwitchX; a change to one table must be repeated in the X,
                        // Y and Z tables to keep the reports consistent.
                        switch (value)
                        {
                            case (int)SwitchOperation.PedalX:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.Display, langName);
                            case (int)SwitchOperation.RearShiftUp:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftUp, langName);
                            case (int)SwitchOperation.RearShiftDown:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftDown, langName);
                            case 0x0a:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh1, langName);
                            case 0x0b:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh2, langName);
                            case 0x0c:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh3, langName);
                            case 0x0d:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh4, langName);
                            default:
                                // こっちは空文字に潰す
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = (slotNo) => {
                        // Same lookup and load as SwitchX, but reads button Y.
                        var su = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                        if(su.LoadSwitchCondition() == false)
                        {
                            return null;
                        }
                        var sb = su.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
                        return (long)sb.ConditionValue;
                    },
                },
                new UnitLogDefinitionItem
                {
                    Key = "SwitchZ",
                    UnitKey = null,     // ここで接続Unitを見てはいけない
                    GetToShowValueInReport = (value, langName, modelNo)=>
                    {
                        // Same text table again, for button Z.
                        switch (value)
                        {
                            case (int)SwitchOperation.PedalX:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.Display, langName);
                            case (int)SwitchOperation.RearShiftUp:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftUp, langName);
                            case (int)SwitchOperation.RearShiftDown:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.RearShiftDown, langName);
                            case 0x0a:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh1, langName);
                            case 0x0b:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh2, langName);
                            case 0x0c:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh3, langName);
                            case 0x0d:
                                return TextTableManager.GetCommonTextUnitLog(SwitchOperationText.DflyCh4, langName);
                            default:
                                // こっちは空文字に潰す
                                return string.Empty;
                        }
                    },
                    GetUnitLogData = (slotNo) => {
                        // Same lookup and load, reading button Z.
                        var su = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                            ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                        if(su.LoadSwitchCondition() == false)
                        {
                            return null;
                        }
                        var sb = su.Buttons.First(s => s.ButtonType == SwitchButtonType.Z);
                        return (long)sb.ConditionValue;
                    },
                }
            };
        }

        public SwE6000RUnit(byte slotNo)
            : base(slotNo)
        {
            // Replaces the spec set by the SwitchFunctionalUnit constructor with the shared
            // for-shift spec.
            this.spec = unitSpec;
        }

        /// <summary>
        /// X, Y and Z are bound to condition types SW_A, SW_B and SW_C, with the defaults PedalX,
        /// RearShiftUp and RearShiftDown, the same three operations listed in SupportConditions.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[] {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, (byte)SwitchOperation.PedalX),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, (byte)SwitchOperation.RearShiftUp),
                new SwitchButton(SwitchButtonType.Z, SwitchConditionType.SW_C, (byte)SwitchOperation.RearShiftDown),
            };
        }

        /// <summary>
        /// Returns the object to use from now on: this when the new type equals this spec's type, a
        /// fresh SwE6000LUnit when it equals that class's type, and null when the command fails or
        /// the type matches neither.
        /// </summary>
        public Unit SetSwitchType(byte switchType)
        {
            var ret = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
            if (ret == CommunicationResult.Success)
            {
                if (switchType == this.UnitSpec.SwitchType)
                {
                    return this;
                }
                else if (switchType == SwE6000LUnit.Spec.SwitchType)
                {
                    var unit = new SwE6000LUnit(SlotNo);
                    // CopyInstanceInfoTo passes this instance's info to the replacement at the
                    // same slot.
                    CopyInstanceInfoTo(unit);
                    return unit;
                }
            }
            // Null also results after a successful command whose type matches neither spec, so the
            // unit may already hold the new type.
            return null;
        }

        /// <summary>
        /// Returns the opposite variant's type, read from SwE6000LUnit's spec; this is the type
        /// that makes SetSwitchType return a SwE6000LUnit.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            return SwE6000LUnit.Spec.SwitchType;
        }
    }
}
