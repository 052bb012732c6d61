/*
 * Describes the ST-R9170-R switch unit as one static UnitSpec, its button list and a disabled
 * placeholder button. It follows the StR9150RUnit pattern with three differences. It has only
 * three named switches and three log entries, with no sprinter switch. Its firmware series and
 * unit numbers come from StR9150LUnit.Spec, so building this spec also runs StR9150LUnit's static
 * constructor if it has not run yet. It reuses the ST-R9150 D-FLY requirement. Both
 * CreateSwitchButtonDefinition and CreateDummyButtons are overridden, and each returns a Dummy
 * button bound to SW_C.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 電スイッチ（ST-R9170-R）
    /// </summary>
    public class StR9170RUnit : SwitchFunctionalUnit
    {

        #region 静的メンバー

        /// <summary>
        /// The single spec for this model. The static constructor fills it, and Spec and every
        /// instance read it.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read. It sets the
        /// identity and customize data first, then the firmware file specs, then three log entries.
        /// </summary>
        static StR9170RUnit()
        {
            // PartNo 12 separates this model from the ST-R9150 units, which share series 17 and
            // unit 1 with it. Customize offers the same six conditions as the ST-R9150 units: the
            // four shift conditions and the two cycle computer screens.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = 12,
                ModelNo = "ST-R9170-R",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>> {
                        EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_UP,"Front Shift Up"),
                        EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_DOWN,"Front Shift Down"),
                        EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_UP,"Rear Shift Up"),
                        EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_DOWN,"Rear Shift Down"),
                        EtubeTuple.Create<byte, string>(Constants.SW_CYCLE_COMPUTER_LEFT_SCREEN,"Cycle Computer(Left)"),
                        EtubeTuple.Create<byte, string>(Constants.SW_CYCLE_COMPUTER_RIGHT_SCREEN,"Cycle Computer(Right)"),
                    }
                },
                SwCustomizeSpecs = new List<SwitchCustomizeSpec>() {
                    new SwitchCustomizeSpec()
                    {
                        // There are three keyed lists and no SprinterSwitch entry. SwitchX and
                        // SwitchY each offer the four shift conditions and D-FLY channels 1 to 4.
                        // SwitchA also offers the two cycle computer screens.
                        Key ="SwitchX",
                        SupportConditions = new List<EtubeTuple<byte, string>> {
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_UP,"Front Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_DOWN,"Front Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_UP,"Rear Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_DOWN,"Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH1,"D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH2,"D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH3,"D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH4,"D-FLY Ch4"),
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key ="SwitchY",
                        SupportConditions = new List<EtubeTuple<byte, string>> {
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_UP,"Front Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_DOWN,"Front Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_UP,"Rear Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_DOWN,"Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH1,"D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH2,"D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH3,"D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH4,"D-FLY Ch4"),
                        }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key ="SwitchA",
                        SupportConditions = new List<EtubeTuple<byte, string>> {
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_UP,"Front Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_FD_SHIFT_DOWN,"Front Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_UP,"Rear Shift Up"),
                            EtubeTuple.Create<byte, string>(Constants.SW_RD_SHIFT_DOWN,"Rear Shift Down"),
                            EtubeTuple.Create<byte, string>(Constants.SW_CYCLE_COMPUTER_LEFT_SCREEN,"Cycle Computer(Left)"),
                            EtubeTuple.Create<byte, string>(Constants.SW_CYCLE_COMPUTER_RIGHT_SCREEN,"Cycle Computer(Right)"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH1,"D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH2,"D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH3,"D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>(Constants.SW_DFLY_CH4,"D-FLY Ch4"),
                        }
                    },
                    
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly
            };

            // ファームウェア
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "STR9150",
                    DownloadFileName = new string[] { "STR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            // The series and unit numbers are taken from StR9150LUnit.Spec rather
                            // than this unit's own spec. Today both give 17 and 1, but a change to
                            // the ST-R9150-L numbers would change this entry while this spec's own
                            // SeriesNo and UnitNo stayed the same.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = Torvofen.EtubeData.Constants.BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            // The boot patch entry uses the Revision05 identifier and the same
                            // ST-R9150-L series and unit numbers as the DCAS entry.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                        }
                    }
                }
            };

            // Three log items, one for each customize key (X, Y and A). There is no sprinter
            // entry, matching the missing SprinterSwitch list.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA")
            };
        }

        // インスタンス生成時にはこっち
        public StR9170RUnit(byte slotNo) : base(slotNo)
        {
            // The slot number goes to the base constructor, and the instance then receives the
            // spec built once by the static constructor.
            spec = unitSpec;
        }

        // ユニットスペック
        public static UnitSpec Spec
        {
            // Static access to the spec. The first read runs the static constructor.
            get { return unitSpec; }
        }

        #endregion

        /// <summary>
        /// スイッチボタンの定義
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Returns a new list on each call. X (SW_A, 03h), Y (SW_B, 02h) and A (SW_S, 05h)
            // match the bytes of the ST-R9150-R. SW_C, which holds the sprinter switch on that
            // model, is taken here by a Dummy button with byte 0Fh.
            return new List<SwitchButton>() {
                // SW_X
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x03),  // 03h
                // SW_Y
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x02),  // 02h
                // SW_DUMMY
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C, 0x0F),  // 0Fh
                // SW_A ボタンは SW_S をセットする。
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x05)  // 05h
            };
        }

        /// <summary>
        /// Returns a new list with a single Dummy button on SW_C. This is the same condition type
        /// as the Dummy in the definition list, but no byte is passed here.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateDummyButtons()
        {
            return new List<SwitchButton>
            {
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C)
                {
                    // Set through the object initializer after SwitchButton's constructor has run,
                    // so this value overrides whatever the constructor set.
                    IsEnabled = false
                }
            };
        }
    }
}
