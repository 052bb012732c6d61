/*
 * Defines the fixed description of the BT-DN110 unit and gives it to each instance. One static
 * UnitSpec is built in two stages. The field initializer sets identity and connection values. The
 * static constructor then adds the firmware file specs and the unit log items, reading SeriesNo
 * and UnitNo back from the spec that already exists. Every instance created with a slot number
 * points its spec at that same shared object.
 */
using System;
using System.Collections.Generic;

using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// BT-DN110型番の定義モデル
    /// </summary>
    public class BtDn110Unit : Unit
    {
        /// <summary>
        /// BT-DN110仕様書
        /// </summary>
        private static UnitSpec unitSpec = new UnitSpec
        {
            Category = UnitCategory.BTR2,
            SeriesNo = 17,
            UnitNo = 0,
            ModelNo = "BT-DN110",
            MinimumBootloaderGenerationNo = 3,
            MaxConnectCount = 1,
            IsMaster = true,
            IsBleConnection = true,
            Customize = null,
            RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_BtDn110_DFly,            
        };

        /// <summary>
        /// BT-DN110仕様
        /// </summary>
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }

        /// <summary>
        /// インスタンスを生成する。
        /// </summary>
        /// <param name="slotNo">スロット位置。</param>
        public BtDn110Unit(Byte slotNo)
            : base(slotNo)
        {
            // The static constructor has always finished before any instance constructor runs, so
            // Firmware and UnitLogDefinitions are already set on the spec assigned here.
            this.spec = unitSpec;
        }

        /// <summary>
        /// Static field initializers run before this body, so unitSpec already holds SeriesNo 17
        /// and UnitNo 0 when the generation entries below copy them.
        /// </summary>
        static BtDn110Unit()
        {
            // 仕様定義
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec  = new FirmwareFileSpec 
                {
                    BaseFileName = "BTDN110", 
                    DownloadFileName = new string[]{"BTDN110"}, 
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // There are two generation entries: 0 with substrate 1, and 2 with
                            // substrate 2. Both use the same bootloader version and the same
                            // series and unit numbers, and the boot patch spec below repeats the
                            // pair unchanged.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        }
                    },                     
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision02,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion(0x04, 0x01, 0x00, 0x00),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        }
                    },                     
                },
                RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion,
            };

            // Each item pairs a key with a delegate that takes a slot number and reads that value
            // from the unit. This list holds a single item.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                // シフト回数リミット値
                new UnitLogDefinitionItem
                {
                    Key = "ShiftNumberLimit",
                    GetUnitLogData = (slotNo) =>
                    {
                        Byte[] lump;
                        // Reuses the shift-limit read defined on SmBmr1Unit. The lump from the out
                        // parameter is only used when the call reports success.
                        var isSuccess = SmBmr1Unit.GetLumpShiftLimit(slotNo, out lump);
                        if (!isSuccess)
                        {
                            // A failed read yields null rather than a number, so a missing value
                            // can be told apart from a real limit of zero.
                            return null;
                        }
                        // Only the first byte of the lump is taken as the limit. This assumes that
                        // a successful read returns at least one byte.
                        return lump[0];
                    },
                    
                },
            };
        }
    }
}
