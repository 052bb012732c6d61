/*
 * Describes the left-hand ST-R9150-L switch unit to the rest of the program as one static UnitSpec
 * plus a list of its physical buttons. The static constructor fills in the identity numbers,
 * connection limits, the functions that can be assigned to the unit and to each named switch, the
 * firmware file specs and the log entries. The instance constructor passes the slot number to
 * SwitchFunctionalUnit and then gives it that spec, and the static Spec property exposes the spec
 * without an instance. StR9170RUnit, StR9180LUnit and StR9180RUnit read Spec for their firmware
 * numbers, so building their specs also runs this type's static constructor if it has not run yet.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 電スイッチ（ST-R9150-L）
    /// </summary>
    public class StR9150LUnit : SwitchFunctionalUnit
    {

        #region 静的メンバー

        /// <summary>
        /// The one spec for this model, built by the static constructor, returned by Spec and
        /// assigned to each instance's spec field.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read. It builds the
        /// spec in three steps: identity and customize data in a single initializer, then Firmware,
        /// then UnitLogDefinitions with four log items (SwitchX, SwitchY, SwitchA and SwitchSp).
        /// Firmware is set in its own statement because its generation entries read
        /// unitSpec.SeriesNo and unitSpec.UnitNo, and the field does not hold the new spec until
        /// the initializer has finished and been assigned.
        /// </summary>
        static StR9150LUnit()
        {
            // SeriesNo 17 and UnitNo 1 match the other ST-R91x0 units in this library, and PartNo
            // 1 differs from the right-hand ST-R9150-R, which has PartNo 2. Customize lists six
            // conditions, each a byte constant paired with display text: front and rear shift up
            // and down, plus the left and right cycle computer screens.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = 1,
                ModelNo = "ST-R9150-L",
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
                        // Per-switch condition lists, each identified by its Key. SwitchX, SwitchY
                        // and SprinterSwitch each have eight entries: the four shift conditions
                        // plus D-FLY channels 1 to 4. SwitchA has ten entries because it also
                        // includes the two cycle computer screens. RequireDflySettingVersion at
                        // the end takes the ST-R9150 D-FLY firmware requirement from
                        // CompatibilityConfig.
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
                    new SwitchCustomizeSpec()
                    {
                        Key ="SprinterSwitch",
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
                    }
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
                            // The DCAS firmware uses "STR9150" as both its base name and its
                            // download name. Its single generation entry has generation 0,
                            // substrate 1 and a default-constructed BootloaderVersion, and it
                            // copies SeriesNo and UnitNo (17 and 1) from the spec built just
                            // above.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }

                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = Torvofen.EtubeData.Constants.BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo() {
                            // The boot patch entry copies the DCAS generation entry, but its base
                            // name comes from the Revision05 boot patch identifier and it sets no
                            // download file name.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion= new Torvofen.EtubeCommons.BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };

            // ユニット情報ログ
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp")
            };

        }

        // インスタンス生成時にはこっち
        public StR9150LUnit(byte slotNo) : base(slotNo)
        {
            // Each instance gets the spec built once by the static constructor, whatever slot
            // number it was given. The slot number itself goes only to the base constructor.
            spec = unitSpec;
        }

        // ユニットスペック
        public static UnitSpec Spec
        {
            // Lets callers, including the firmware setup of the other switch units, read the model
            // spec without creating an instance. The first read runs the static constructor.
            get { return unitSpec; }
        }

        #endregion

        /// <summary>
        /// スイッチボタンの定義
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Returns a new list of four buttons on each call. The condition letters do not follow
            // the button letters: X uses SW_A, Y uses SW_B, A uses SW_S and the sprinter switch
            // uses SW_C. The trailing bytes 00h, 01h, 04h and 03h are passed to SwitchButton as
            // written. The right-hand model uses different bytes for the same buttons, so these
            // values belong to this model only.
            return new List<SwitchButton>() {
                // SW_X
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x00),  // 00h
                // SW_Y
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x01),  // 01h
                // SW_A ボタンは SW_S をセットする。
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x04),  // 04h
                // スプリンタスイッチ は SW_C をセットする。
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 0x03)  // 03h
            };
        }
    }
}
