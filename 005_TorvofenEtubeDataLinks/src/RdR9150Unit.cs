/*
 * Describes the RD-R9150 rear derailleur, whose spec the RD-R8050 models also use as their
 * firmware source. The static constructor builds the UnitSpec in two steps: first identity,
 * connection, customize and log settings, then the Firmware block, which reads SeriesNo 17 and
 * UnitNo 4 back from the finished spec. Each instance receives that shared spec in its
 * constructor.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class RdR9150Unit : Rd9070Unit
    {
        /// <summary>
        /// Shared by all RD-R9150 instances. Subclasses read it through Spec, which starts this
        /// static constructor on first access.
        /// </summary>
        private static UnitSpec unitSpec;

        public static UnitSpec Spec { get { return unitSpec; } }

        #region イニシャライザ(staticコンストラクタ)

        static RdR9150Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 17,
                UnitNo = 4,
                PartNo = 0,
                ModelNo = "RD-R9150",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,

                // Bluetooth接続判定用プロパティ
                IsBleConnection = true,

                Customize = new CustomizeSpec(),

                UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                {
                    RDUnitLogHelper.CreateItemSynchroCs(),
                    RDUnitLogHelper.CreateItemShiftSpeedSw(),
                    RDUnitLogHelper.CreateItemShiftSpeed(),
                    RDUnitLogHelper.CreateItemAdjustLevel(),
                    RDUnitLogHelper.CreateItemSynchroGearPosFd1Okrd(),
                    RDUnitLogHelper.CreateItemSynchroGearPosFd1Substitute(),
                    RDUnitLogHelper.CreateItemSynchroGearPosFd2Okrd(),
                    RDUnitLogHelper.CreateItemSynchroGearPosFd2Substitute(),
                }
            };

            // Firmware is set in a separate statement because unitSpec stays null until the whole
            // object initializer above completes. Reading unitSpec.SeriesNo inside that
            // initializer would throw a NullReferenceException.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "RDR9150",
                    DownloadFileName = new string[] { "RDR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // Here the firmware identity is the unit's own 17 and 4, so the
                            // RD-R9150 names its own RDR9150 files.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    },
                },
                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision08,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // Boot patch revision 08, with the same generation entry as the DCAS
                            // spec.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    },
                },
            };
        }

        #endregion
        #region コンストラクタ

        public RdR9150Unit(byte slotNo) : base(slotNo)
        {
            // Overwrites any spec that Rd9070Unit's constructor set, so an RD-R9150 instance
            // carries this spec.
            this.spec = unitSpec;
        }

        #endregion
    }
}
