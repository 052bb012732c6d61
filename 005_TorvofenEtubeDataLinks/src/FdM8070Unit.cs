/*
 * Describes the FD-M8070 front derailleur by giving the Fd6770Unit behaviour its own static
 * UnitSpec. Both FdM8070Unit.Spec and each instance's spec field return FD-M8070 values. The
 * static constructor fills in identity, firmware files and nine FD log items once, and all
 * instances share that object.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Front Derailleur FD-M8070 class.
    /// </summary>
    public class FdM8070Unit : Fd6770Unit
    {
        /// <summary>
        /// UnitSpec of FD-M8070
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// Gets the Spec of FD-M8070
        /// </summary>
        public static new UnitSpec Spec
        {
            // Because this property is static and marked new, the type named at the call decides
            // which Spec is read: FdM8070Unit.Spec returns the FD-M8070 spec.
            get { return FdM8070Unit.unitSpec; }
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        /// <remarks>
        /// FD-M8070 is UnitCategory.FD.
        /// FD-M8070 is #3 [0011b] in Unit.
        /// FD-M8070 is not Master Unit.
        /// FD-M8070 is BLE conneciton.
        /// </remarks>
        static FdM8070Unit()
        {
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.FD,
                SeriesNo = 16, // 0110
                UnitNo = 3, // FD-M8070
                PartNo = new byte?(0),
                ModelNo = "FD-M8070",
                MinimumBootloaderGenerationNo = 3, // LD has BGs 0 and above, SM has BG 3 and above
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec()
            };

            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "FDM8070",
                    DownloadFileName = new string[] { "FDM8070" },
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

            // Each helper call builds one log item, nine in all. The first is SynchroFc, followed
            // by Rd and Target items for Fd1Up and Fd2Down under Synchro1 and Synchro2.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                FDUnitLogHelper.CreateItemSynchroFc(),
                FDUnitLogHelper.CreateItemSynchro1Fd1UpRd(),
                FDUnitLogHelper.CreateItemSynchro1Fd1UpTarget(),
                FDUnitLogHelper.CreateItemSynchro1Fd2DownRd(),
                FDUnitLogHelper.CreateItemSynchro1Fd2DownTarget(),
                FDUnitLogHelper.CreateItemSynchro2Fd1UpRd(),
                FDUnitLogHelper.CreateItemSynchro2Fd1UpTarget(),
                FDUnitLogHelper.CreateItemSynchro2Fd2DownRd(),
                FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget()
            };

        }

        /// <summary>
        /// Create FD-M8070 class instance.
        /// </summary>
        /// <param name="slotNo">Unit's slot number.</param>
        public FdM8070Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the Fd6770Unit constructor, so this instance's spec ends up as the
            // FD-M8070 spec rather than any spec the base set.
            this.spec = unitSpec;
        }
    }
}
