/*
 * Describes one wireless unit model. The static constructor builds a single UnitSpec that every
 * instance shares, and each instance constructor points the inherited spec field at it. For
 * firmware, this model reuses the DCAS file name and the series and unit numbers of EwWu101Unit,
 * so both models resolve to the same firmware files. The wireless chip entry supplies the download
 * file names that MultipleFirmwareWirelessChipUnit indexes by DfuFileType when it checks for newer
 * chip firmware.
 */
using Commons;
using Torvofen.EtubeCommons;
using System.Xml.Serialization;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 無線アンテナ
    /// </summary>
    public class EwWu111Unit : MultipleFirmwareWirelessChipUnit
    {
        /// <summary>
        /// UnitSpec
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// UnitSpecフィールドのアクセッサです
        /// </summary>
        public static UnitSpec Spec
        {
            // Every caller gets the same object, so a change made through this property is seen by
            // every instance of this unit.
            get { return unitSpec; }
        }

        /// <summary>
        /// 新しいTorvofen.Etube.Data.UnitSpec クラスの新しいインスタンスを初期化します。
        /// </summary>
        static EwWu111Unit()
        {
            // The required setting version comes from the constant for the sibling model, as the
            // inline note records, so both models share that threshold; one connection over BLE is
            // allowed.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.EWW,
                SeriesNo = 0x10,
                UnitNo = 0x08,
                ModelNo = "EW-WU111",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,            // 接続数
                IsBleConnection = true,         // BLE接続
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_EWWU101_DFly,  // WU101 == WU111
            };

            // Reading EwWu101Unit.Spec below runs that class's static constructor first if it has
            // not run yet, so its spec has to be complete without reading this class's spec.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "EWWU101",
                    DownloadFileName = new string[] { "EWWU101" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()                    // Generation1の場合
                        {
                            // The DCAS and boot patch entries carry the same generation,
                            // substrate, bootloader and firmware numbers, so they describe the
                            // same single hardware generation.
                            GenerationNo = 0x00,                    // 世代
                            SubstrateNo = 0x01,                     // 基板番号
                            BootloaderVersion 
                                = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = EwWu101Unit.Spec.SeriesNo,   // ファームウェア・シリーズ番号
                            FirmwareUnitNo = EwWu101Unit.Spec.UnitNo        // ファームウェア・ユニット番号
                        }                      
                    }
                },
                BootPatchSpec= new FirmwareFileSpec
                {
                    BaseFileName = BootBatchIdentifier.Revision03,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()                    // Generation1の場合
                        {
                            GenerationNo = 0x00,                    // 世代
                            SubstrateNo = 0x01,                     // 基板番号
                            BootloaderVersion 
                                = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = EwWu101Unit.Spec.SeriesNo,   // ファームウェア・シリーズ番号
                            FirmwareUnitNo = EwWu101Unit.Spec.UnitNo        // ファームウェア・ユニット番号
                        }
                    }
                },
                WirelessChipSpec= new FirmwareSpec.WirelessChipFirmwareSpec
                {   
                    
                    FileSpec = new FirmwareFileSpec
                    {                         
                        BaseFileName = "UPDATENRF-DI2",
                        DownloadFileName = new string[] { "UPDATENRF-DI2-bt", "UPDATENRF-sd", "UPDATENRF-DI2-ap" , "Key_UPDATENRF-sd" }
                    },
                     UpdateStateTimeout = 6000
                }
            };
        }

        /// <summary>
        /// 新しいEwWu111Unit クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="slotNo">slotNo</param>
        public EwWu111Unit(byte slotNo)
            : base(slotNo)
        {
            // Binds this instance to the model's static spec built above, so every instance sees
            // the same spec.
            this.spec = unitSpec;
        }
    }
}
