/*
 * Describes a switch unit model whose static constructor builds one shared UnitSpec with identity
 * (category ST, series 4, unit 1, part 1), customization choices for the unit and for each of its
 * switches, firmware file data and per-switch log items. Instances take a slot number and point
 * their spec field at that shared object. The button override maps each physical button type to a
 * condition type and a byte value. The four per-switch customize specs and the four buttons both
 * cover X, Y, A and the sprinter switch.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Derives from SwitchFunctionalUnit and adds only its shared spec, a constructor and the
    /// button table.
    /// </summary>
    public class St9070LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// One instance shared by all St9070LUnit objects; Spec returns this same reference.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// ユニット仕様情報を取得する
        /// </summary>
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static St9070LUnit()
        {
            // MaxConnectCount is 6 here, against 1 for Fd9070Unit. The unit-level Customize list
            // offers codes 0 to 5, while the per-switch lists below replace 4 and 5 with 10 to 13,
            // except SwitchA, which keeps all ten. RequireDflySettingVersion replaces UnitSpec's
            // default of FirmwareVersion.Minimum with a value taken from CompatibilityConfig.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.ST,
                SeriesNo = 4,
                UnitNo = 1,
                PartNo = 1,
                ModelNo = "ST-9070-L",
                MaxConnectCount = 6,
                IsBleConnection = true,
                // 製品カスタマイズ仕様
                Customize = new SwitchCustomizeSpec
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>
                    {
                        EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"),
                        EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                        EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"),
                        EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                        EtubeTuple.Create<byte, string>((byte)4, "Cycle Computer(Left)"),
                        EtubeTuple.Create<byte, string>((byte)5, "Cycle Computer(Right)"),
                    },
                },
                // 各スイッチのカスタマイズ仕様
                SwCustomizeSpecs = new List<SwitchCustomizeSpec>
                {
                    new SwitchCustomizeSpec
                    {
                        // Each SwitchCustomizeSpec is identified by its Key string, so a lookup by
                        // key must use these exact spellings; SwitchX offers eight codes, 0 to 3
                        // and 10 to 13.
                        Key = "SwitchX",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4"),
                        },
                    },
                    new SwitchCustomizeSpec
                    {
                        Key = "SwitchY",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4"),
                        },
                    },
                    new SwitchCustomizeSpec
                    {
                        Key = "SwitchA",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)4, "Cycle Computer(Left)"),
                            EtubeTuple.Create<byte, string>((byte)5, "Cycle Computer(Right)"),
                            EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4"),
                        },
                    },
                    new SwitchCustomizeSpec
                    {
                        Key = "SprinterSwitch",
                        SupportConditions = new List<EtubeTuple<byte, string>>
                        {
                            EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"),
                            EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                            EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"),
                            EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                            EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"),
                            EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4"),
                        },
                    },
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St9070_DFly,
            };

            // ファームウェア仕様
            unitSpec.Firmware = new FirmwareSpec
            {
                // DCAS用ファームウェアファイル仕様
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "ST9070",
                    DownloadFileName = new[] { "ST9070" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        // 第0世代
                        new UnitGenerationInfo
                        {
                            // Only generation 0 is listed, with the substrate fixed at 1 and an
                            // empty BootloaderVersion. FirmwareSeriesNo and FirmwareUnitNo copy 4
                            // and 1 from the spec, which is why unitSpec is assigned before
                            // Firmware is built.
                            GenerationNo = 0,
                            // 基板番号は1固定とする
                            SubstrateNo = 1,
                            // Bootloader Ver.Ver 1.0.0.0は処理が同じなので（V41で確認）、
                            // Bootloader Verの記載は無し（バージョンチェックも行わない）
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                }
            };

            // ユニットのログ記録設定
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                // スイッチ割り付けX
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                // スイッチ割り付けY
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                // スイッチ割り付けA
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA"),
                // スイッチ割り付けSp
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp"),
            };
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        public St9070LUnit(byte slotNo)
            : base(slotNo)
        {
            // ユニット仕様情報
            this.spec = unitSpec;
        }

        /// <summary>
        /// Builds a fresh array on every call holding four buttons; each pairs a button type with a
        /// condition type and a byte, for example Sprinter with SW_C and 3.
        /// </summary>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // The byte values run 0, 1, 4, 3 in entry order, so the array index cannot stand in
            // for the byte value.
            return new[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, (byte)0),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, (byte)1),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, (byte)4),
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, (byte)3),
            };
        }
    }
}
