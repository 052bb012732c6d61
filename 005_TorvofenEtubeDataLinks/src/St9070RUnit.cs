/*
 * Defines five switch unit models, all deriving from SwitchFunctionalUnit and all sharing SeriesNo
 * 0x04 and UnitNo 0x01, so PartNo and ModelNo are what tell them apart. Each class builds a static
 * UnitSpec once in its static constructor, adding the firmware and log definitions after the
 * identity fields, and each instance constructor points the inherited spec field at that object.
 * The four 9071 models reuse St6770LUnit's firmware file names and its series and unit numbers, so
 * their static constructors read St6770LUnit.Spec. Each CreateSwitchButtonDefinition override
 * supplies the model's button list.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks
{
    // ST-9070-R (電動CS)
    public class St9070RUnit : SwitchFunctionalUnit
    {
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        /// <summary>
        /// Runs once, before the first access to Spec or the first instance is created. This spec
        /// has both a model-wide condition list and per-switch lists keyed by name.
        /// </summary>
        static St9070RUnit()
        {
            // The model-wide Customize lists condition codes 0 to 5. SwCustomizeSpecs sets one
            // list per switch: SwitchX, SwitchY and SprinterSwitch each allow 0 to 3 plus 10 to
            // 13, and only SwitchA adds 4 and 5, giving it ten entries. No list contains codes 6
            // to 9. RequireDflySettingVersion takes CompatibilityConfig's St9070 value, whereas
            // the 9071 models use the St6770 value.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x04,
                UnitNo = 0x01,
                PartNo = 0x02,
                ModelNo = "ST-9070-R",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize =
                new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down"),
                        EtubeTuple.Create((byte)4, "Cycle Computer(Left)"),
                        EtubeTuple.Create((byte)5, "Cycle Computer(Right)"),
                    }
                },
                SwCustomizeSpecs = new List<SwitchCustomizeSpec>
                {
                    new SwitchCustomizeSpec()
                    {
                        // Key names the switch that this list belongs to; the SwitchX, SwitchY and
                        // SprinterSwitch lists have identical contents.
                        Key = "SwitchX",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create((byte)0, "Front Shift Up"),
                            EtubeTuple.Create((byte)1, "Front Shift Down"),
                            EtubeTuple.Create((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create((byte)13, "D-FLY Ch4"),
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchY",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create((byte)0, "Front Shift Up"),
                            EtubeTuple.Create((byte)1, "Front Shift Down"),
                            EtubeTuple.Create((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create((byte)13, "D-FLY Ch4"),
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchA",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create((byte)0, "Front Shift Up"),
                            EtubeTuple.Create((byte)1, "Front Shift Down"),
                            EtubeTuple.Create((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create((byte)4, "Cycle Computer(Left)"),
                            EtubeTuple.Create((byte)5, "Cycle Computer(Right)"),
                            EtubeTuple.Create((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create((byte)13, "D-FLY Ch4"),
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SprinterSwitch",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create((byte)0, "Front Shift Up"),
                            EtubeTuple.Create((byte)1, "Front Shift Down"),
                            EtubeTuple.Create((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create((byte)13, "D-FLY Ch4"),
                        }
                    },
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St9070_DFly
            };

            // Assigned after the initializer because the generation entry copies unitSpec.SeriesNo
            // and UnitNo. It lists a single generation 0 on substrate 0x01 with the default
            // bootloader version.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST9070",
                    DownloadFileName = new string[]
                    {
                        "ST9070"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };
            // Four log items built by StUnitLogHelper from the key strings SwitchX, SwitchY,
            // SwitchA and SwitchSp; the two 9071 ST models build only the first two.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp")
            };
        }
        public St9070RUnit(byte slotNo)
            : base(slotNo)
        {
            // Runs after SwitchFunctionalUnit's constructor, so every St9070RUnit instance shares
            // this one static spec object.
            spec = unitSpec;
        }

        /// <summary>
        /// Four buttons, named like the four per-switch customize lists above; Sprinter is the only
        /// button in this file built with a fourth constructor argument.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 3),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 2),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 5),
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 2, 0),
            };
        }
    }

    // ST-9071-L
    public class St9071LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// Shared by every St9071LUnit instance and exposed through Spec.
        /// </summary>
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        /// <summary>
        /// Unlike St9070RUnit, this customize spec has only the model-wide list, with condition
        /// codes 0 to 3, and no per-switch lists.
        /// </summary>
        static St9071LUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x04,
                UnitNo = 0x01,
                PartNo = 0x0A,
                ModelNo = "ST-9071-L",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize =
                new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
            };

            // St9071LUnit.Spec is read here, so St6770LUnit's static spec must already be built
            // when this runs. Its SeriesNo and UnitNo replace this model's own 0x04 and 0x01 in
            // the generation entry. Only generation 0x02 on substrate 0x02 is listed; there is no
            // generation 0 entry.
            unitSpec.Firmware = new FirmwareSpec()
            {
                /* ST6770 と同じFW */
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST6770",
                    DownloadFileName = new string[]
                    {
                        "ST6770"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0x02,
                            SubstrateNo = 0x02,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = St6770LUnit.Spec.UnitNo
                        }
                    }
                }
            };
			// Two log items, named like the two buttons defined below.
			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
			{
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
            };
        }
        public St9071LUnit(byte slotNo)
            : base(slotNo)
        {
            // Every St9071LUnit instance shares this static spec.
            spec = unitSpec;
        }

        /// <summary>
        /// X uses SW_B with number 1 and Y uses SW_A with number 0; St9071RUnit keeps the same
        /// condition types but uses numbers 3 and 2.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 1),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_A, 0),
            };
        }
    }

    // ST-9071-R
    public class St9071RUnit : SwitchFunctionalUnit
    {
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        /// <summary>
        /// Identical to St9071LUnit apart from PartNo 0x09, the model name and the button numbers;
        /// the customize, firmware and log setup are the same.
        /// </summary>
        static St9071RUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x04,
                UnitNo = 0x01,
                PartNo = 0x09,
                ModelNo = "ST-9071-R",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize =
                new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
            };

            // Same St6770LUnit dependency and single generation 0x02 entry as St9071LUnit.
            unitSpec.Firmware = new FirmwareSpec()
            {
                /* ST6770 と同じFW */
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST6770",
                    DownloadFileName = new string[]
                    {
                        "ST6770"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0x02,
                            SubstrateNo = 0x02,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = St6770LUnit.Spec.UnitNo
                        }
                    }
                }
            };
			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
			{
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
            };
        }
        public St9071RUnit(byte slotNo)
            : base(slotNo)
        {
            spec = unitSpec;
        }

        /// <summary>
        /// Same condition types as St9071LUnit, X on SW_B and Y on SW_A, but with numbers 3 and 2
        /// instead of 1 and 0.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 3),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_A, 2),
            };
        }
    }

    // SW-9071-L
    public class Sw9071LUnit : SwitchFunctionalUnit
    {
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        /// <summary>
        /// Category SW with PartNo 0x08. The customize spec and firmware match the 9071 ST models,
        /// but the log definition is written inline instead of through StUnitLogHelper.
        /// </summary>
        static Sw9071LUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x04,
                UnitNo = 0x01,
                PartNo = 0x08,
                ModelNo = "SW-9071-L",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize =
                new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
            };

            // Same St6770LUnit dependency and single generation 0x02 entry as the 9071 ST models.
            unitSpec.Firmware = new FirmwareSpec()
            {
                /* ST6770 と同じFW */
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST6770",
                    DownloadFileName = new string[]
                    {
                        "ST6770"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0x02,
                            SubstrateNo = 0x02,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = St6770LUnit.Spec.UnitNo
                        }
                    }
                }
            };

            // One log item, SwitchX, with a null UnitKey and a delegate that reads the condition
            // value of button X for a given slot.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = (slotNo) =>
                    {
                        // Because as binds tighter than ??, the preset list is searched when
                        // UnitManager.Get returns null or returns a unit that is not a
                        // SwitchFunctionalUnit. FirstOrDefault takes the first preset entry with
                        // the same SlotNo, cast the same way.
                        SwitchFunctionalUnit unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                                ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;

                        // LoadSwitchCondition must succeed before Buttons is read; if the load
                        // fails, the delegate returns null instead of a value.
                        if (!unit.LoadSwitchCondition())
                        {
                            return null;
                        }

                        // First throws InvalidOperationException when there is no X button; this
                        // class's button definition contains exactly one X button.
                        var SwitchX = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        // The condition value is cast to long for the log, so a value of 3 is
                        // returned as 3L.
                        return (long)SwitchX.ConditionValue;
                    }
                }
            };

        }
        /// <summary>
        /// Every Sw9071LUnit instance shares this static spec.
        /// </summary>
        public Sw9071LUnit(byte slotNo)
            : base(slotNo)
        {
            spec = unitSpec;
        }

        /// <summary>
        /// A single X button on SW_B with number 3; Sw9071RUnit uses number 2.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 3),
            };
        }
    }

    // SW-9071-R
    public class Sw9071RUnit : SwitchFunctionalUnit
    {
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        /// <summary>
        /// Same as Sw9071LUnit apart from PartNo 0x07, the model name and the button number.
        /// </summary>
        static Sw9071RUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 0x04,
                UnitNo = 0x01,
                PartNo = 0x07,
                ModelNo = "SW-9071-R",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize =
                new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create((byte)0, "Front Shift Up"),
                        EtubeTuple.Create((byte)1, "Front Shift Down"),
                        EtubeTuple.Create((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create((byte)3, "Rear Shift Down")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly
            };

            unitSpec.Firmware = new FirmwareSpec()
            {
                /* ST6770 と同じFW */
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "ST6770",
                    DownloadFileName = new string[]
                    {
                        "ST6770"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0x02,
                            SubstrateNo = 0x02,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = St6770LUnit.Spec.UnitNo
                        }
                    }
                }
            };

            // Same inline SwitchX log item as Sw9071LUnit. The delegate only requires that the
            // slot resolve to a SwitchFunctionalUnit whose Buttons contain an X button.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "SwitchX",
                    UnitKey = null,
                    GetUnitLogData = (slotNo) =>
                    {
                        // Same lookup as in Sw9071LUnit: UnitManager.Get first, then the first
                        // preset entry with a matching SlotNo.
                        SwitchFunctionalUnit unit = UnitManager.Get(slotNo) as SwitchFunctionalUnit
                                ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;


                        // A failed load returns null before Buttons is touched.
                        if (!unit.LoadSwitchCondition())
                        {
                            return null;
                        }

                        var SwitchX = unit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                        return (long)SwitchX.ConditionValue;
                    }
                }
            };
        }
        /// <summary>
        /// Every Sw9071RUnit instance shares this static spec.
        /// </summary>
        public Sw9071RUnit(byte slotNo)
            : base(slotNo)
        {
            spec = unitSpec;
        }

        /// <summary>
        /// A single X button on SW_B with number 2, against 3 for Sw9071LUnit.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, 2),
            };
        }
    }
}
