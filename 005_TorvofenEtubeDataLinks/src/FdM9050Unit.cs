/*
 * Declares two FD-category unit types that keep the behaviour of Fd6770Unit and differ only in the
 * static UnitSpec each one builds. Each static constructor builds its spec in steps. The identity
 * and connection fields come first. The firmware description and the list of unit log items
 * follow, and the firmware step reads values back from the spec already assigned. Each instance
 * constructor runs the base constructor with the slot number and then points the instance at its
 * class's shared spec. Both models report series 9 and unit 3 and are told apart by PartNo. The
 * second model reuses the first one's firmware file names and numbers.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FD-M9050ユニット
    /// </summary>
    public class FdM9050Unit : Fd6770Unit
    {
        /// <summary>
        /// Shared by every instance of this class; it is built once by the static constructor and
        /// handed to each new unit.
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// The new modifier hides the inherited Spec, so FdM9050Unit.Spec yields this class's spec,
        /// while the same property read through the base type yields the base spec.
        /// </summary>
        public static new UnitSpec Spec { get { return unitSpec; } }

        static FdM9050Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.FD,
                SeriesNo = 9,
                UnitNo = 3,
                PartNo = 1,
                ModelNo = "FD-M9050",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };

            #region Firmware

            // Assigned after the object initializer because the nested generation entry reads
            // unitSpec.SeriesNo and unitSpec.UnitNo; inside the initializer unitSpec is still null
            // and those reads would throw.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "FDM9050",
                    DownloadFileName = new[] { "FDM9050" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        }
                    }
                }
            };

            #endregion

            #region UnitLog

            // Seventeen items: the FC entry plus an Rd and a Target entry for each synchro
            // position named, in both synchro tables.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
			{
				FDUnitLogHelper.CreateItemSynchroFc(),
				FDUnitLogHelper.CreateItemSynchro1Fd1UpRd(),
				FDUnitLogHelper.CreateItemSynchro1Fd1UpTarget(),
				FDUnitLogHelper.CreateItemSynchro1Fd2DownRd(),
				FDUnitLogHelper.CreateItemSynchro1Fd2DownTarget(),
				FDUnitLogHelper.CreateItemSynchro1Fd2UpRd(),
				FDUnitLogHelper.CreateItemSynchro1Fd2UpTarget(),
				FDUnitLogHelper.CreateItemSynchro1Fd3DownRd(),
				FDUnitLogHelper.CreateItemSynchro1Fd3DownTarget(),
				FDUnitLogHelper.CreateItemSynchro2Fd1UpRd(),
				FDUnitLogHelper.CreateItemSynchro2Fd1UpTarget(),
				FDUnitLogHelper.CreateItemSynchro2Fd2DownRd(),
				FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget(),
				FDUnitLogHelper.CreateItemSynchro2Fd2UpRd(),
				FDUnitLogHelper.CreateItemSynchro2Fd2UpTarget(),
				FDUnitLogHelper.CreateItemSynchro2Fd3DownRd(),
				FDUnitLogHelper.CreateItemSynchro2Fd3DownTarget(),
			};

            #endregion
        }
        public FdM9050Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after base(slotNo) has finished, so it replaces any spec the base constructor
            // set with this model's own.
            this.spec = unitSpec;
        }
    }

    /// <summary>
    /// FD-M9070ユニット
    /// </summary>
    public class FdM9070Unit : Fd6770Unit
    {
        private static UnitSpec unitSpec;

        public static new UnitSpec Spec { get { return unitSpec; } }


        static FdM9070Unit()
        {
            // Same series and unit numbers as FdM9050Unit; PartNo 0 against 1 is what separates
            // the two models.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.FD,
                SeriesNo = 9,
                UnitNo = 3,
                PartNo = 0,
                ModelNo = "FD-M9070",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };

            #region Firmware

            // Reuses the other model's firmware file names, and the generation entry takes its
            // series and unit numbers from FdM9050Unit.Spec; reading that property runs
            // FdM9050Unit's static constructor first if it has not run yet.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "FDM9050",
                    DownloadFileName = new[] { "FDM9050" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = FdM9050Unit.Spec.SeriesNo,
                            FirmwareUnitNo = FdM9050Unit.Spec.UnitNo,
                        }
                    }
                }
            };

            #endregion

            #region UnitLog

            // Nine items, a subset of the other model's list that leaves out the Fd2Up and Fd3Down
            // pairs of both synchro tables.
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
				FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget(),
			};

            #endregion
        }
        public FdM9070Unit(byte slotNo)
            : base(slotNo)
        {
            // As in FdM9050Unit, this overrides whatever spec the base constructor assigned.
            this.spec = unitSpec;
        }
    }
}
