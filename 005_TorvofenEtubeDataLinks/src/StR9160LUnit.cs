/*
 * Describes one switch unit model. The static constructor builds a UnitSpec shared by all
 * instances, holding four supported switch conditions, firmware entries that reuse the DCAS file
 * name and series and unit numbers of StR9150LUnit, and one unit log definition. Each instance
 * binds to that spec. The override of CreateSwitchButtonDefinition tells the SwitchFunctionalUnit
 * base which input condition and code belong to each button. StR9160RUnit has the same code except
 * for PartNo and the code given to button X.
 */
using System.Collections.Generic;
using Commons;
using System.Xml.Serialization;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ST-R9160-L
    /// </summary>
    public class StR9160LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// UnitSpec
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// 新しいTorvofen.Etube.Data.UnitSpec クラスの新しいインスタンスを初期化します。
        /// </summary>
        static StR9160LUnit()
        {
            // SeriesNo and UnitNo are the same across the switch models in this document, so
            // PartNo 0x0a is the identifier that sets this one apart from StR9160RUnit (0x09) and
            // StR9170LUnit (0x0d).
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x11,
                UnitNo = 0x01,
                PartNo = 0x0a,
                ModelNo = "ST-R9160-L",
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

            // Reading StR9150LUnit.Spec runs that class's static constructor first if needed. Both
            // entries use a default BootloaderVersion instead of explicit numbers.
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

            // One log definition keyed "SwitchX", matching the single non-dummy button defined
            // below.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX")
            };
        }

        /// <summary>
        /// 新しいSwitchFunctionalUnit クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        public StR9160LUnit(byte slotNo)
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
            // Button X reads condition SW_S with code 0x03. The Dummy entry on SW_A carries 0x0f,
            // which is the code every Dummy button in these files uses.
            return new SwitchButton[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 0x03),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 0x0f)
            };
        }
    }
}
