/*
 * Describes the FD-R8050 front derailleur as one fixed UnitSpec. The static constructor builds it
 * once, and the constructor gives it to every instance. The unit reuses the FD-R9150 firmware: the
 * DCAS and boot-patch file specs both name the FDR9150 files and take their firmware series and
 * unit numbers from FdR9150Unit.Spec. Reading that property first runs the FD-R9150 type
 * initializer. SeriesNo 20 with UnitNo 3 identifies this model, and its logging uses eleven FD
 * items from FDUnitLogHelper.
 */
using Commons;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    public class FdR8050Unit : FdR9150Unit
    {
        /// <summary>
        /// Shared by all FD-R8050 instances; only the static constructor assigns it.
        /// </summary>
        private static UnitSpec unitSpec;

        public static UnitSpec Spec { get { return unitSpec; } }

        #region イニシャライザ(staticコンストラクタ)

        /// <summary>
        /// Runs once, before the first instance is created or Spec is first read, so Spec never
        /// returns the unassigned field.
        /// </summary>
        static FdR8050Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.FD,
                SeriesNo = 20,
                UnitNo = 3,
                ModelNo = "FD-R8050",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,

                // Bluetooth接続判定用プロパティ
                IsBleConnection = true,

                Firmware = new FirmwareSpec()
                {
                    DcasFileSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = "FDR9150",
                        DownloadFileName = new string[] { "FDR9150" },
                        UnitGenerationSpecs = new UnitGenerationInfo[]
                        {
                            new UnitGenerationInfo()
                            {
                                // The single generation entry, number 0 on substrate 1, needs
                                // bootloader 4.1.0.0. Its firmware identity is the FD-R9150 series
                                // and unit numbers, not this unit's own 20 and 3.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                                FirmwareSeriesNo = FdR9150Unit.Spec.SeriesNo,
                                FirmwareUnitNo = FdR9150Unit.Spec.UnitNo,
                            },
                        },
                    },
                    BootPatchSpec = new FirmwareFileSpec()
                    {
                        BaseFileName = BootBatchIdentifier.Revision07,
                        UnitGenerationSpecs = new UnitGenerationInfo[]
                        {
                            new UnitGenerationInfo()
                            {
                                // The boot patch uses revision 07, and its generation entry
                                // matches the DCAS entry field for field.
                                GenerationNo = 0,
                                SubstrateNo = 1,
                                BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                                FirmwareSeriesNo = FdR9150Unit.Spec.SeriesNo,
                                FirmwareUnitNo = FdR9150Unit.Spec.UnitNo,
                            },
                        },
                    },
                },

                Customize = new CustomizeSpec(),

                UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                {
                    FDUnitLogHelper.CreateItemAdjustLevel(),
                    FDUnitLogHelper.CreateItemShiftInterval(),
                    FDUnitLogHelper.CreateItemSynchroFc(),
                    FDUnitLogHelper.CreateItemSynchro1Fd1UpRd(),
                    FDUnitLogHelper.CreateItemSynchro1Fd1UpTarget(),
                    FDUnitLogHelper.CreateItemSynchro1Fd2DownRd(),
                    FDUnitLogHelper.CreateItemSynchro1Fd2DownTarget(),
                    FDUnitLogHelper.CreateItemSynchro2Fd1UpRd(),
                    FDUnitLogHelper.CreateItemSynchro2Fd1UpTarget(),
                    FDUnitLogHelper.CreateItemSynchro2Fd2DownRd(),
                    FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget(),
                }
            };
        }

        #endregion
        #region コンストラクタ

        public FdR8050Unit(byte slotNo) : base(slotNo)
        {
            // The base constructor has already run, so this assignment replaces any spec the
            // FdR9150Unit chain stored and leaves the FD-R8050 spec on the instance.
            this.spec = unitSpec;
        }

        #endregion
    }
}
