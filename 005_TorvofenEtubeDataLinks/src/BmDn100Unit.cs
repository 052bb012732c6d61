/*
 * Describes the BM-DN100 unit as a single static UnitSpec that the static constructor builds once,
 * in three steps: identity fields, then the firmware file specs, then one unit log item. Every
 * instance made for a slot points its spec field at that same object, and Spec returns it to
 * callers that have no instance. The one log item gets the lump shift limit through SmBmr1Unit
 * rather than through this class.
 */
using Torvofen.SMPCE1COM;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeCommons;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// BMR-DN100 Unit.
    /// </summary>
    /// <remarks>
    /// BMR-DN100 unit to support connection in E-tube Data.
    /// This is based on SmBmr1Unit class. BMR support single firmware only so that unit have UnitSpec instance only one.
    /// </remarks>
    public class BmDn100Unit : Unit
    {
        /// <summary>
        /// UnitSpec for BMR-DN100
        /// </summary>
        private static UnitSpec unitspec;

        /// <summary>
        /// Initialize static parameter
        /// </summary>
        static BmDn100Unit()
        {
            // Create spec
            unitspec = new UnitSpec
            {
                Category = UnitCategory.BMR,
                SeriesNo = 16, // 1001
                UnitNo = 0,
                ModelNo = "BM-DN100",
                MinimumBootloaderGenerationNo = 3, // LD has BGs 0 and above, SM has BG 3 and above
                MaxConnectCount = 1,
                IsMaster = true,
                IsBleConnection = true,
                Customize = null,
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_BtDn110_DFly
            };
            UnitSpec spec = unitspec;
            spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "BMDN100",
                    DownloadFileName = new string[] { "BMDN100" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0, SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitspec.SeriesNo,
                            FirmwareUnitNo = unitspec.UnitNo
                        }
                    }
                },
                BootPatchSpec = new FirmwareFileSpec
                {
                    BaseFileName = BootBatchIdentifier.Revision01,
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0, SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4, 1, 0, 0),
                            FirmwareSeriesNo = unitspec.SeriesNo,
                            FirmwareUnitNo = unitspec.UnitNo
                        }
                    }
                },
                RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion
            };

            unitspec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                new UnitLogDefinitionItem()
                {
                    Key = "ShiftNumberLimit",
                    GetUnitLogData = slotNo =>
                    {
                      byte[] shiftLimit = null;
                      // The out array is read only when GetLumpShiftLimit returns true, and only
                      // its first byte becomes the logged value. A false result logs null instead
                      // of a number.
                      return (SmBmr1Unit.GetLumpShiftLimit(slotNo, out shiftLimit)) ? (long?)shiftLimit[0] : null;
                    }
                }
            };
        }

        #region Public method

        /// <summary>
        /// Unit spec
        /// </summary>
        public static UnitSpec Spec
        {
            get { return BmDn100Unit.unitspec; }
        }

        /// <summary>
        /// Create BmDn100Unit class instance.
        /// </summary>
        public BmDn100Unit(byte slotNo)
            : base(slotNo)
        {
            // The base constructor runs first, then this line replaces whatever spec it set, so
            // each BmDn100Unit reports the shared static spec.
            spec = unitspec;
        }

        #endregion Public method
    }
}
