/*
 * Defines the EW-WU101 wireless unit as one static UnitSpec. The spec holds the unit's identity,
 * its main firmware and boot patch files, and a separate wireless chip firmware set for the
 * MultipleFirmwareWirelessChipUnit base. The static constructor builds the spec before any
 * instance exists, and each instance made for a slot points at that shared object.
 */
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Wireless Unit EW-WU101.
    /// </summary>
    public class EwWu101Unit: MultipleFirmwareWirelessChipUnit
    {
        /// <summary>
        /// UnitSpec of EW-WU101
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Get Spec
        /// </summary>
        public static UnitSpec Spec
        {
            get  { return EwWu101Unit.unitSpec;  }
        }


        /// <summary>
        /// Static constructor.
        /// </summary>
        static EwWu101Unit()
        {
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.EWW,
                SeriesNo = 17, //0001 0001
                UnitNo = 8,
                ModelNo = "EW-WU101",
                MinimumBootloaderGenerationNo = 3, // LD has BGs 0 and above, SM has BG 3 and above
                MaxConnectCount = 1,
                IsBleConnection = true,
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_EWWU101_DFly
            };

            // Assigned after the spec is created because the generation entries read
            // unitSpec.SeriesNo and UnitNo, which gives both files series 17, unit 8, generation
            // 0, substrate 1 and bootloader 4.1.0.0. The wireless chip set names four download
            // files under the UPDATENRF-DI2 base, with an update state timeout of 6000.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "EWWU101",
                    DownloadFileName = new string[] { "EWWU101" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec
                {
                    BaseFileName = BootBatchIdentifier.Revision03,
                    UnitGenerationSpecs = new UnitGenerationInfo[]{ 
                        new UnitGenerationInfo()
                        {
                            // The boot patch entry holds the same generation values as the DCAS
                            // entry above, so the two describe one bootloader and substrate.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                },
                WirelessChipSpec = new FirmwareSpec.WirelessChipFirmwareSpec
                {
                    FileSpec = new FirmwareFileSpec
                    {
                        BaseFileName = "UPDATENRF-DI2",
                        DownloadFileName = new string[] { "UPDATENRF-DI2-bt", "UPDATENRF-sd", "UPDATENRF-DI2-ap", "Key_UPDATENRF-sd" },
                    },
                    UpdateStateTimeout = 6000
                }
            };
        }

        /// <summary>
        /// Create EwWu101Unit class instance.
        /// </summary>
        /// <param name="slotNo">Unit's slot number.</param>
        public EwWu101Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor, so the shared static spec replaces any spec the
            // base set for this slot.
            this.spec = unitSpec;
        }
    }
}
