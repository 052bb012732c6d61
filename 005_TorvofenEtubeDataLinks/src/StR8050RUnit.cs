/*
 * Describes the ST-R8050-R right shift lever as a switch unit, mirroring the left lever except for
 * its identity and button bytes. The static constructor builds one UnitSpec with SeriesNo 20,
 * UnitNo 1 and PartNo 2, the STR9150 firmware keyed to StR9150LUnit's series and unit numbers,
 * unit-wide and per-switch function lists, the D-FLY version requirement and four log items. Each
 * instance takes that spec in its constructor, and CreateSwitchButtonDefinition binds the X, Y, A
 * and Sprinter buttons to condition types and byte values for the SwitchFunctionalUnit base.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class StR8050RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// The one spec that every ST-R8050-R instance shares.
        /// </summary>
        private static UnitSpec unitSpec;

        #region イニシャライザ(staticコンストラクタ)

        /// <summary>
        /// Runs once, on first use of the type. Reading StR9150LUnit.Spec below initializes that
        /// type as part of this one.
        /// </summary>
        static StR8050RUnit()
        {
            // PartNo 2 separates this lever from the left one's PartNo 1 under the same series 20
            // and unit 1. Up to six connections are allowed, the same as the left lever.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 20,
                UnitNo = 1,
                PartNo = 2,
                ModelNo = "ST-R8050-R",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,

                // Bluetooth接続判定用プロパティ
                IsBleConnection = true,

                Firmware = new FirmwareSpec()
                {
                    DcasFileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "STR9150",
                        DownloadFileName = new string[] { "STR9150" },
                        UnitGenerationSpecs = new UnitGenerationInfo[]
                        {
                            new UnitGenerationInfo()
                            {
                                // Even on the right lever, the firmware identity is taken from the
                                // left ST-R9150 spec, and the bootloader version is constructed
                                // without arguments.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(),  // Not Defined
                                FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                                FirmwareUnitNo = StR9150LUnit.Spec.UnitNo,
                            },
                        },
                    },
                    BootPatchSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = BootBatchIdentifier.Revision05,
                        UnitGenerationSpecs = new UnitGenerationInfo[]
                        {
                            new UnitGenerationInfo()
                            {
                                // Boot patch revision 05, shared with the left ST-R8050 and
                                // ST-R8060 levers, with the same generation entry as the DCAS
                                // spec.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(),  // Not Defined
                                FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                                FirmwareUnitNo = StR9150LUnit.Spec.UnitNo,
                            },
                        },
                    },
                },

                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>()
                    {
                        EtubeTuple.Create<byte, string>( 0, "Front Shift Up"),
                        EtubeTuple.Create<byte, string>( 1, "Front Shift Down"),
                        EtubeTuple.Create<byte, string>( 2, "Rear Shift Up"),
                        EtubeTuple.Create<byte, string>( 3, "Rear Shift Down"),
                        EtubeTuple.Create<byte, string>( 4, "Cycle Computer(Left)"),
                        EtubeTuple.Create<byte, string>( 5, "Cycle Computer(Right)")

                    },
                },

                SwCustomizeSpecs = new List<SwitchCustomizeSpec>()
                {
                    new SwitchCustomizeSpec()
                    {
                        // X, Y and SprinterSwitch list shift codes 0 to 3 and D-FLY channels 0x0a
                        // to 0x0d. SwitchA also accepts cycle computer codes 4 and 5, which the
                        // unit-wide list also contains.
                        Key = "SwitchX",
                        SupportConditions = new List<EtubeTuple<byte, string>>()
                        {
                            EtubeTuple.Create<byte, string>( 0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>( 1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>( 2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>( 3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(0x0a, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(0x0b, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(0x0c, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(0x0d, "D-FLY Ch4")
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchY",
                        SupportConditions = new List<EtubeTuple<byte, string>>()
                        {
                            EtubeTuple.Create<byte, string>( 0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>( 1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>( 2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>( 3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(0x0a, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(0x0b, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(0x0c, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(0x0d, "D-FLY Ch4")
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchA",
                        SupportConditions = new List<EtubeTuple<byte, string>>()
                        {
                            EtubeTuple.Create<byte, string>( 0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>( 1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>( 2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>( 3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>( 4, "Cycle Computer(Left)"),
                            EtubeTuple.Create<byte, string>( 5, "Cycle Computer(Right)"),
                            EtubeTuple.Create<byte, string>(0x0a, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(0x0b, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(0x0c, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(0x0d, "D-FLY Ch4")
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SprinterSwitch",
                        SupportConditions = new List<EtubeTuple<byte, string>>()
                        {
                            EtubeTuple.Create<byte, string>( 0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>( 1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>( 2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>( 3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(0x0a, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(0x0b, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(0x0c, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(0x0d, "D-FLY Ch4")
                        }
                    }
                },

                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,

                UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                {
                    StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                    StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                    StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA"),
                    StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp"),
                }
            };
        }

        #endregion
        #region コンストラクタ

        public StR8050RUnit(byte slotNo) : base(slotNo)
        {
            // Because base(slotNo) completes first, this assignment is the last write to spec
            // during construction.
            this.spec = unitSpec;
        }

        #endregion
        #region フィールド／プロパティ

        /// <summary>
        /// Gives other code read access to the shared ST-R8050-R spec, which is set before this
        /// getter first runs.
        /// </summary>
        public static UnitSpec Spec { get { return unitSpec; } }

        #endregion
        #region メソッド

        /// <summary>
        /// Binds X to SW_A with 0x03, Y to SW_B with 0x02, A to SW_S with 0x05, and Sprinter to
        /// SW_C with 0x02 and 0x00. Compared with the left lever's 0x00, 0x01, 0x04 and 0x03, each
        /// binding keeps its condition type but changes its bytes.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Sprinter is the only entry built with two byte arguments, and it repeats Y's 0x02 as
            // its first one. A new array is returned on every call.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x03),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x02),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x05),
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 0x02,0x00),
            };
        }

        #endregion
    }
}
