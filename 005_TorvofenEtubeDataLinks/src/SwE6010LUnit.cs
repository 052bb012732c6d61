using System;
using System.Linq;
using System.Collections.Generic;

using Commons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SW-E6010-L Unit
    /// </summary>
    public class SwE6010LUnit : SwitchFunctionalUnit, ISwitchTypeVariable
    {
        /// <summary>
        /// UnitSpec of SW-E6010-L
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Create static parameter.
        /// </summary>
        static SwE6010LUnit()
        {
            // SwitchType 2 is the value that SetSwitchType compares against to decide that no
            // class change is needed.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.SW,
                SeriesNo = 21,
                UnitNo = 1,
                PartNo = 1,
                SwitchType = 2,
                ModelNo = "SW-E6010-L for Assist",
                MinimumBootloaderGenerationNo = 3, // LD has BGs 0 and above, SM has BG 3 and above
                MaxConnectCount = 6L,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>()
                    {
                        EtubeTuple.Create((byte)SWTypeTwo.ASSIST_UP, "Assist Up"),
                        EtubeTuple.Create((byte)SWTypeTwo.ASSIST_DOWN, "Assist Down")
                    }
                },
                RequireDflySettingVersion = FirmwareVersion.Invalid
            };

            // This is only a local alias of the static field. Setting Firmware through spec also
            // changes unitSpec.
            UnitSpec spec = unitSpec;

            spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "SWE6010",
                    UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            // The firmware file is SWE6010, shared with SW-E6010-R.
                            GenerationNo = 0,
                            SubstrateNo = 1, 
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec
                {
                  BaseFileName = BootBatchIdentifier.Revision05,
                  UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };

            // The "SwitchType" item always reports the static spec value (2), not a value read
            // from the device. It is logged only from the firmware version set in
            // CompatibilityConfig onward.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchType",
                    UnitKey = null,
                    GetToShowValueInReport = (value, langName, modelNo) => (value == 0) ? TextTableManager.GetCommonTextUnitLog("forShift", langName) : TextTableManager.GetCommonTextUnitLog("forAssist", langName),
                    GetUnitLogData = slotNo => SwE6010LUnit.Spec.SwitchType},
                // SwitchX / SwitchY are read from the unit in the slot, the same as for SW-E8000-L.
            }.Concat(SwE8000LUnit.Spec.UnitLogDefinitions.Where(d => d.Key != "SwitchType")).ToList();
        }

        /// <summary>
        /// Create SwE6010LUnit class instance.
        /// </summary>
        /// <param name="slotNo">Unit's slot number.</param>
        public SwE6010LUnit(byte slotNo)
            : base(slotNo)
        {
            this.spec = unitSpec;
        }

        /// <summary>
        /// Unit spec of SW-E6010-L
        /// </summary>
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }

        /// <summary>
        /// Get pointer to uninntialized switch button dictionary 
        /// </summary>
        /// <returns>Pointer to uninntialized switch button dictionary</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Only X and Y carry real functions. C and S are placeholders set to Invalid.
            return new SwitchButton[]
                    {
                        new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, (byte)SWTypeTwo.ASSIST_UP),
                        new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, (byte)SWTypeTwo.ASSIST_DOWN),
                        new SwitchButton(SwitchButtonType.Dummy1, SwitchConditionType.SW_C, (byte)SWTypeTwo.Invalid),
                        new SwitchButton(SwitchButtonType.Dummy2, SwitchConditionType.SW_S, (byte)SWTypeTwo.Invalid)
                    };
        }

        /// <summary>
        /// Set switch type.
        /// </summary>
        /// <param name="switchType">Switch Type</param>
        /// <returns>
        /// If failed write SwitchType, return null.
        /// </returns>
        public Unit SetSwitchType(byte switchType)
        {
            // The type is written to the device first. The result then decides which instance to
            // return.
            CommunicationResult result = EtubeDataLinksDccCommand.SetSwitchType(this.SlotNo, switchType);

            if (result == CommunicationResult.Success)
            {
                // If the write succeeds and the type is unchanged, the same instance is kept.
                if (switchType == this.UnitSpec.SwitchType)
                {
                    return this;
                }

                // A different type needs a different class. The new SwE6010LSUnit takes over this
                // unit's slot and instance info, so the caller must replace its reference with the
                // returned unit.
                if (switchType == SwE6010LSUnit.Spec.SwitchType)
                {
                    SwE6010LSUnit unit = new SwE6010LSUnit(this.SlotNo);
                    this.CopyInstanceInfoTo(unit);
                    return unit;
                }
            }

            // This is returned when the write fails, and also when it succeeds with a type that
            // neither class matches.
            return null;
        }

        /// <summary>
        /// Get the switch type of the opposite switch.
        /// </summary>
        public byte? GetOppositionSwitchValue()
        {
            // This always returns the SwE6010LSUnit type. It never returns null, even though the
            // return type is nullable.
            return SwE6010LSUnit.Spec.SwitchType;
        }
    }
}
