/*
 * Describes the RD-R8050-GS rear derailleur as a UnitSpec built once in the static constructor and
 * assigned to each instance. It shares SeriesNo 20 and UnitNo 4 with the RD-R8050-SS and differs
 * only in PartNo (1 against 0) and its model string. Its firmware comes from the RD-R9150: both
 * file specs name RDR9150 and copy FirmwareSeriesNo 17 and FirmwareUnitNo 4 from RdR9150Unit.Spec,
 * whose type initializer runs on that first read.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class RdR8050GSUnit : RdR9150Unit
    {
        /// <summary>
        /// One spec shared by every RD-R8050-GS instance.
        /// </summary>
        private static UnitSpec unitSpec;

        public static UnitSpec Spec { get { return unitSpec; } }

        #region イニシャライザ(staticコンストラクタ)

        static RdR8050GSUnit()
        {
            // PartNo 1 is the only identity number that separates this spec from RD-R8050-SS,
            // which uses the same series 20 and unit 4 with PartNo 0.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 20,
                UnitNo = 4,
                PartNo = 1,
                ModelNo = "RD-R8050-GS",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,

                // Bluetooth接続判定用プロパティ
                IsBleConnection = true,

                Firmware = new FirmwareSpec()
                {
                    DcasFileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "RDR9150",
                        DownloadFileName = new string[] { "RDR9150" },
                        UnitGenerationSpecs = new UnitGenerationInfo[]
                        {
                            new UnitGenerationInfo()
                            {
                                // Reads RdR9150Unit.Spec after that type's static constructor has
                                // finished both of its steps. The values are therefore 17 and 4,
                                // not this unit's own 20 and 4.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                                FirmwareSeriesNo = RdR9150Unit.Spec.SeriesNo,
                                FirmwareUnitNo = RdR9150Unit.Spec.UnitNo,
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
                                // Boot patch revision 08 is the one the RD-R9150 spec also uses,
                                // and its generation entry repeats the DCAS one.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                                FirmwareSeriesNo = RdR9150Unit.Spec.SeriesNo,
                                FirmwareUnitNo = RdR9150Unit.Spec.UnitNo,
                            },
                        },
                    },
                },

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
                    RDUnitLogHelper.CreateItemSynchroGearPosFd2Substitute()
                }
            };
        }

        #endregion
        #region コンストラクタ

        public RdR8050GSUnit(byte slotNo) : base(slotNo)
        {
            // Runs after base(slotNo), so the RD-R8050-GS spec overwrites the RD-R9150 spec that
            // RdR9150Unit's constructor assigns.
            this.spec = unitSpec;
        }

        #endregion
    }
}
