/*
 * Describes the RD-R8050-SS rear derailleur as a UnitSpec created once by the static constructor
 * and given to every instance. The spec matches the RD-R8050-GS spec in every field except PartNo
 * (0 here, 1 there) and the model string. Both firmware file specs point at the RD-R9150: they
 * name the RDR9150 files and copy series 17 and unit 4 from RdR9150Unit.Spec, which initializes
 * that type first.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class RdR8050SSUnit : RdR9150Unit
    {
        /// <summary>
        /// Holds the single spec that all RD-R8050-SS instances share.
        /// </summary>
        private static UnitSpec unitSpec;

        public static UnitSpec Spec { get { return unitSpec; } }

        #region イニシャライザ(staticコンストラクタ)

        static RdR8050SSUnit()
        {
            // PartNo 0 is also the RD-R9150's part number. Series 20 against 17 is what separates
            // the two identities.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 20,
                UnitNo = 4,
                PartNo = 0,
                ModelNo = "RD-R8050-SS",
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
                                // Boot patch revision 08, with a generation entry identical to the
                                // DCAS entry above.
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

        public RdR8050SSUnit(byte slotNo) : base(slotNo)
        {
            // The base constructor runs first and sets the RD-R9150 spec, and this line replaces
            // it with the RD-R8050-SS spec.
            this.spec = unitSpec;
        }

        #endregion
    }
}
