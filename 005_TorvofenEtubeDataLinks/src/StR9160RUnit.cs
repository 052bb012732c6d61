/*
 * Describes one switch unit model. Its static constructor fills a shared UnitSpec with four
 * supported shift conditions, firmware entries borrowed from StR9150LUnit and a single log
 * definition, and each instance binds to that spec. The button mapping assigns one real button, X,
 * and a Dummy entry. Compared with StR9160LUnit, only PartNo and the code for button X differ.
 */
using System.Collections.Generic;
using Commons;
using System.Xml.Serialization;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ST-R9160-R
    /// </summary>
    public class StR9160RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// UnitSpec
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// 新しいTorvofen.Etube.Data.UnitSpec クラスの新しいインスタンスを初期化します。
        /// </summary>
        static StR9160RUnit()
        {
            // PartNo 0x09 is the only identifier that differs from StR9160LUnit, which uses 0x0a;
            // SeriesNo, UnitNo, the connection limit and the required setting version are the
            // same.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x11,
                UnitNo = 0x01,
                PartNo = 0x09,
                ModelNo = "ST-R9160-R",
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
                    },
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,
            };

            // The DCAS file name and the series and unit numbers come from StR9150LUnit.Spec, so
            // this model looks up the same firmware files. Reading that property runs
            // StR9150LUnit's static constructor first.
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

            // A single log definition, for the "SwitchX" key, because X is the only button that is
            // not a dummy.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX")
            };
        }

        /// <summary>
        /// 新しいStR9160RUnit クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="slotNo">slotNo</param>
        public StR9160RUnit(byte slotNo)
            : base(slotNo)
        {
            // Every instance points at the one static spec built above.
            this.spec = unitSpec;
        }

        /// <summary>
        /// UnitSpecフィールドのアクセッサです
        /// </summary>
        public static UnitSpec Spec
        {
            // Returns the shared object, so edits through it affect every instance.
            get { return unitSpec; }
        }

        /// <summary>
        /// スイッチボタンの定義作成メソッドです
        /// </summary>
        /// <returns>スイッチボタン</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Button X reads SW_S with code 0x02, where the left-hand model uses 0x03. SW_A holds
            // the Dummy entry with 0x0f.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x02),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0f)
            };
        }
    }
}
