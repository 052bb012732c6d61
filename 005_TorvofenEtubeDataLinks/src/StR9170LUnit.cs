/*
 * Describes a switch unit model with three usable buttons. Its static constructor builds one
 * shared UnitSpec containing a base list of six supported conditions in Customize and per-button
 * condition lists in SwCustomizeSpecs keyed SwitchX, SwitchY and SwitchA. The spec also holds
 * firmware entries borrowed from StR9150LUnit and a log definition for each of those three keys.
 * CreateSwitchButtonDefinition maps each button to an input condition and code. CreateDummyButtons
 * lists the SW_C Dummy button again, this time disabled.
 */
using System.Collections.Generic;
using Commons;
using System.Xml.Serialization;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ST-R9170-L
    /// </summary>
    public class StR9170LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// UnitSpec
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// 新しいTorvofen.Etube.Data.UnitSpec クラスの新しいインスタンスを初期化します。
        /// </summary>
        static StR9170LUnit()
        {
            // PartNo 0x0d sets this model apart. SeriesNo, UnitNo, the connection limit and the
            // required setting version match the other switch models here.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x11,
                UnitNo = 0x01,
                PartNo = 0x0d,
                ModelNo = "ST-R9170-L",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>() 
                    {
                        EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"), 
                        EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                        EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"), 
                        EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                        EtubeTuple.Create<byte, string>((byte)4, "Cycle Computer(Left)"), 
                        EtubeTuple.Create<byte, string>((byte)5, "Cycle Computer(Right)")
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,
                SwCustomizeSpecs = new List<SwitchCustomizeSpec>() 
                {
                    new SwitchCustomizeSpec()
                    {
                        // The keys are the same strings used for the log definitions below, one
                        // per non-dummy button. SwitchX and SwitchY accept the four shift
                        // conditions plus codes 10 to 13. SwitchA also accepts codes 4 and 5,
                        // which the base Customize list includes but the X and Y lists leave out.
                        Key = "SwitchX", SupportConditions 
                            = new List<EtubeTuple<byte, string>>() 
                            {
                                EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"), 
                                EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                                EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"), 
                                EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                                EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"), 
                                EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                                EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"), 
                                EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4")
                            }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchY", SupportConditions 
                            = new List<EtubeTuple<byte, string>>() 
                            {
                                EtubeTuple.Create<byte, string>((byte)0, "Front Shift Up"), 
                                EtubeTuple.Create<byte, string>((byte)1, "Front Shift Down"),
                                EtubeTuple.Create<byte, string>((byte)2, "Rear Shift Up"), 
                                EtubeTuple.Create<byte, string>((byte)3, "Rear Shift Down"),
                                EtubeTuple.Create<byte, string>((byte)10, "D-FLY Ch1"), 
                                EtubeTuple.Create<byte, string>((byte)11, "D-FLY Ch2"),
                                EtubeTuple.Create<byte, string>((byte)12, "D-FLY Ch3"), 
                                EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4")
                            }
                    },
                    new SwitchCustomizeSpec()
                    {
                        Key = "SwitchA", SupportConditions 
                            = new List<EtubeTuple<byte, string>>() 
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
                                EtubeTuple.Create<byte, string>((byte)13, "D-FLY Ch4")
                            }
                    },
                },
            };

            // The firmware entries are the same as for the other switch models: the DCAS file name
            // and the series and unit numbers come from StR9150LUnit.Spec, which runs that class's
            // static constructor on first access.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "STR9150",
                    DownloadFileName = new string[] { "STR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()                    // Generation1の場合
                        {
                            GenerationNo = 0x00,                    // 世代
                            SubstrateNo = 0x01,                     // 基板番号
                            BootloaderVersion = new BootloaderVersion(),            // BootLoaderバージョン
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,   // ファームウェア・シリーズ番号
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo        // ファームウェア・ユニット番号
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec
                {
                    BaseFileName = Torvofen.EtubeData.Constants.BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()                    // Generation1の場合
                        {
                            GenerationNo = 0x00,                    // 世代
                            SubstrateNo = 0x01,                     // 基板番号
                            BootloaderVersion = new BootloaderVersion(),            // BootLoaderバージョン
                            FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,   // ファームウェア・シリーズ番号
                            FirmwareUnitNo = StR9150LUnit.Spec.UnitNo        // ファームウェア・ユニット番号
                        }
                    }
                }
            };

            // One log definition for each button key, in the order X, Y, A, using the same key
            // strings as SwCustomizeSpecs.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA")
            };
        }

        /// <summary>
        /// 新しいStR9170LUnit クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        public StR9170LUnit(byte slotNo)
            : base(slotNo)
        {
            // Binds the instance to the shared static spec.
            this.spec = unitSpec;
        }

        /// <summary>
        /// UnitSpecフィールドのアクセッサです
        /// </summary>
        public static UnitSpec Spec
        {
            // Returns the shared object, so a change through it reaches every instance.
            get { return unitSpec; }
        }

        /// <summary>
        /// スイッチボタンの定義作成メソッドです
        /// </summary>
        /// <returns>スイッチボタン定義</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X reads SW_A with code 0x00, Y reads SW_B with 0x01 and A reads SW_S with 0x04,
            // while SW_C holds the Dummy entry with 0x0f. Unlike the single-button models, SW_S
            // here belongs to button A, not X.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0x00),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 0x01),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C, 0x0f),
                new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 0x04)
            };
        }

        /// <summary>
        /// ダミーボタンの定義を作成します
        /// </summary>
        /// <returns>ダミーボタン定義</returns>
        protected override IEnumerable<SwitchButton> CreateDummyButtons()
        {
            // The same SW_C Dummy button is listed here with IsEnabled set to false and no code
            // argument.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C) { IsEnabled = false }
            };
        }
    }
}
