/*
 * Describes the RD-M8050-GS rear derailleur by giving the Rd6770Unit behaviour its own static
 * UnitSpec. The static constructor builds that spec once, with identity fields, firmware files and
 * three RD log items. Spec and each instance's spec field point at that one shared object.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Rear Derailleur RD-M8050-GS class.
    /// </summary>
    public class RdM8050GSUnit: Rd6770Unit
    {
        /// <summary>
        /// UnitSpec of RD-M8050-GS
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// UnitSpec of RD-M8050-GS
        /// </summary>
        public static new UnitSpec Spec
        {
            get
            {
                // Static and marked new, so the type named at the call decides which spec is
                // returned.
                return unitSpec;
            }
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static RdM8050GSUnit()
        {
            // SeriesNo, UnitNo and PartNo together form the identity this spec carries. The
            // firmware entries below copy only SeriesNo and UnitNo.
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.RD,
                SeriesNo = 16,      // 0110
                UnitNo = 4,         //RD-M8050-GS
                PartNo = 1,         //RD-M8050-GS
                ModelNo = "RD-M8050-GS",
                MinimumBootloaderGenerationNo = 3, // LD has BGs 0 and above, SM has BG 3 and above
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec()
            };

            // Assigned after unitSpec exists because the generation entries read its SeriesNo and
            // UnitNo. That gives both the RDM8050 file and the boot patch series 16, unit 4,
            // generation 0, substrate 1 and bootloader 4.1.0.0.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "RDM8050",
                    DownloadFileName = new string[] { "RDM8050" },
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
                    BaseFileName = BootBatchIdentifier.Other,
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
                }
            };

            // Three log items come from RDUnitLogHelper: ShiftSpeedSw, ShiftSpeed and SynchroCs.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                RDUnitLogHelper.CreateItemShiftSpeedSw(),
                RDUnitLogHelper.CreateItemShiftSpeed(),
                RDUnitLogHelper.CreateItemSynchroCs(),
            };
        }

        /// <summary>
        /// Create RD-M8050-GS class instance.
        /// </summary>
        /// <param name="slotNo">Unit's slot number.</param>
        public RdM8050GSUnit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the Rd6770Unit constructor and replaces any spec it set with the
            // RD-M8050-GS spec.
            this.spec = unitSpec;
        }
    }
}
