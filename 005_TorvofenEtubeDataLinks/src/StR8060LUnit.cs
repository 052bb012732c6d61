/*
 * Describes the ST-R8060-L left lever, a single-switch unit. Like the ST-R8050 levers, its spec
 * reuses the STR9150 firmware and the revision 05 boot patch. It differs in PartNo 10, has no
 * per-switch customize lists, offers only shift codes 0 to 3, and logs only SwitchX. The button
 * table pairs the X button on SW_S with a Dummy button on SW_A.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class StR8060LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// The single spec shared by all ST-R8060-L instances.
        /// </summary>
        private static UnitSpec unitSpec;

        #region イニシャライザ(staticコンストラクタ)

        static StR8060LUnit()
        {
            // Unlike the ST-R8050 specs, SwCustomizeSpecs is left unset and Customize lists only
            // codes 0 to 3, with no cycle computer or D-FLY entries. RequireDflySettingVersion is
            // still set to the ST-R9150 D-FLY value.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 20,
                UnitNo = 1,
                PartNo = 10,
                ModelNo = "ST-R8060-L",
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
                                // As on the ST-R8050 levers, the firmware identity comes from the
                                // left ST-R9150 spec, and the bootloader version is built without
                                // arguments.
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
                                // Boot patch revision 05, with a generation entry matching the
                                // DCAS entry above.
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
                        EtubeTuple.Create<byte, string>( 3, "Rear Shift Down")
                    },
                },

                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,

                UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                {
                    StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                },
            };
        }

        #endregion
        #region コンストラクタ

        public StR8060LUnit(byte slotNo) : base(slotNo)
        {
            // Runs after the SwitchFunctionalUnit constructor, so the ST-R8060-L spec is what the
            // instance keeps.
            this.spec = unitSpec;
        }

        #endregion
        #region フィールド／プロパティ

        public static UnitSpec Spec { get { return unitSpec; } }

        #endregion
        #region メソッド

        /// <summary>
        /// Binds X to SW_S with 0x03, which the left ST-R8050 gives to its A button. The Dummy
        /// entry takes SW_A with 0x0f and has no matching customize key or log item in this spec.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            return new SwitchButton[]
            {
                // シングルスイッチ
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x03),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0f),
            };
        }

        #endregion
    }
}
