/*
 * Describes the right-hand ST-R9150-R switch unit as one static UnitSpec plus an override that
 * lists its buttons. The static constructor sets the identity numbers, connection limits, the
 * functions assignable to the unit and to each named switch, the firmware file specs and the log
 * entries. The instance constructor passes the slot number to SwitchFunctionalUnit and then gives
 * it the spec, and Spec exposes the spec statically. Only ModelNo, PartNo and the button bytes
 * differ from StR9150LUnit; this unit also uses the "STR9150" firmware file and the ST-R9150 D-FLY
 * firmware requirement.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 電スイッチ（ST-R9150-R）
    /// </summary>
    public class StR9150RUnit : SwitchFunctionalUnit
    {

        #region 静的メンバー

        /// <summary>
        /// The single spec for this model. The static constructor fills it, Spec returns it and
        /// each instance's spec field receives it.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read. Firmware is set
        /// after the main initializer because its generation entries read unitSpec.SeriesNo and
        /// unitSpec.UnitNo, and those reads only work once the field holds the new spec. The log
        /// definitions come last and list SwitchX, SwitchY, SwitchA and SwitchSp.
        /// </summary>
        static StR9150RUnit()
        {
            // PartNo 2 together with ModelNo is what separates this unit from the left-hand
            // ST-R9150-L (PartNo 1). The two share series 17, unit 1, bootloader generation 3, a
            // connection limit of 6 and BLE connection. Customize offers the four shift conditions
            // and the two cycle computer screens.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = 2,
                ModelNo = "ST-R9150-R",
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
                        // Four keyed lists. SwitchX, SwitchY and SprinterSwitch each offer the
                        // four shift conditions and D-FLY channels 1 to 4, which makes eight
                        // entries. SwitchA also offers the left and right cycle computer screens,
                        // which makes ten. The entries match StR9150LUnit entry for entry, so a
                        // change to one model's lists is not carried over to the other's.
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
                            // The DCAS generation entry reads the series and unit numbers (17 and
                            // 1) from this unit's own spec. StR9170RUnit and StR9180xUnit read the
                            // same numbers from StR9150LUnit.Spec instead.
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
                            // The boot patch generation entry has the same values as the DCAS
                            // entry. Only the base name differs: it is the Revision05 boot patch
                            // identifier, and no download name is given.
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
        public StR9150RUnit(byte slotNo) : base(slotNo)
        {
            // The slot number goes to the base constructor. Every instance then receives the spec
            // built once by the static constructor.
            spec = unitSpec;
        }

        // ユニットスペック
        public static UnitSpec Spec
        {
            // Static access to the model spec. The first read triggers the static constructor.
            get { return unitSpec; }
        }

        #endregion

        /// <summary>
        /// スイッチボタンの定義
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Returns a new list on each call. X, Y, A and Sprinter map to SW_A, SW_B, SW_S and
            // SW_C, as on the left-hand unit, but the bytes here are 03h, 02h and 05h. The
            // sprinter switch is the only button in this file given two bytes, 02h and 00h, and
            // its first byte equals the Y button's 02h.
            return new List<SwitchButton>() {
                // SW_X
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x03),  // 03h
                // SW_Y
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x02),  // 02h
                // SW_A ボタンは SW_S をセットする。
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x05),  // 05h
                // スプリンタスイッチ は SW_C をセットする。
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 0x02, 0x00)  // 02h, 00h
            };
        }
    }
}
