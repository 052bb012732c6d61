/*
 * Describes the ST-R8050-L left shift lever as a switch unit, with a UnitSpec built once by the
 * static constructor and a button table built per call. The spec holds the lever's identity
 * (SeriesNo 20, UnitNo 1, PartNo 1) and the STR9150 firmware files, keyed to StR9150LUnit's series
 * and unit numbers. It also holds the functions selectable for the whole unit and for each of four
 * switches, the firmware version needed for D-FLY settings, and four switch log items.
 * CreateSwitchButtonDefinition then binds the X, Y, A and Sprinter buttons to switch condition
 * types and byte values for the SwitchFunctionalUnit base.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class StR8050LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// Shared by every ST-R8050-L instance and returned by Spec.
        /// </summary>
        private static UnitSpec unitSpec;

        #region イニシャライザ(staticコンストラクタ)

        /// <summary>
        /// Runs once before the type is first used. The firmware entries read StR9150LUnit.Spec, so
        /// that type is initialized while this one is being built.
        /// </summary>
        static StR8050LUnit()
        {
            // MaxConnectCount is 6 here, against 1 in the derailleur specs. The unit-wide
            // Customize list pairs byte codes 0 to 5 with labels and holds no D-FLY channels,
            // which appear only in the per-switch lists below.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 20,
                UnitNo = 1,
                PartNo = 1,
                ModelNo = "ST-R8050-L",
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
                                // Boot patch revision 05, the same revision the ST-R8050-R and
                                // ST-R8060-L specs use, with a generation entry matching the DCAS
                                // one.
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
                        // Each per-switch spec pairs a Key with byte codes and labels. X, Y and
                        // SprinterSwitch offer shift codes 0 to 3 and D-FLY channels 0x0a to 0x0d.
                        // SwitchA alone adds cycle computer codes 4 and 5, and no list uses codes
                        // 6 to 9.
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

        public StR8050LUnit(byte slotNo) : base(slotNo)
        {
            // The base constructor has already run, so the ST-R8050-L spec is the one left in the
            // spec field.
            this.spec = unitSpec;
        }

        #endregion
        #region フィールド／プロパティ

        /// <summary>
        /// Returns the static spec, which the static constructor has filled before this getter
        /// first runs.
        /// </summary>
        public static UnitSpec Spec { get { return unitSpec; } }

        #endregion
        #region メソッド

        /// <summary>
        /// Supplies the four buttons for this lever: X on SW_A with 0x00, Y on SW_B with 0x01, A on
        /// SW_S with 0x04, and Sprinter on SW_C with 0x03. The right lever binds the same condition
        /// types to different byte values, so these values are per side.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // A new array is built on every call, so changing a returned table has no effect on
            // later calls.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x00),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x01),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x04),
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 0x03),
            };
        }

        #endregion
    }
}
