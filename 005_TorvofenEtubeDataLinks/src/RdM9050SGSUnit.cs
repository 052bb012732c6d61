/*
 * Defines an RD-category unit type on top of Rd6770Unit whose static UnitSpec gives series 9, unit
 * 4, part 2 and BLE connection. It shares the series number, unit number, firmware file names and
 * log items with RdM9050GSUnit, so PartNo alone tells the two apart. The static constructor builds
 * the spec once for all instances.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// RD-M9050-SGSユニットクラス
    /// </summary>
    public class RdM9050SGSUnit : Rd6770Unit
    {
        private static UnitSpec unitSpec;

        public static new UnitSpec Spec { get { return unitSpec; } }
        
        static RdM9050SGSUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 9,
                UnitNo = 4,
                PartNo = 2,
                ModelNo = "RD-M9050-SGS",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };

            #region Firmware

            // Built after unitSpec is assigned, because the generation entry copies SeriesNo and
            // UnitNo from it.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "RDM9050",
                    DownloadFileName = new[] { "RDM9050" },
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

            // The same three log items as the part 1 model, in the same order.
            unitSpec.UnitLogDefinitions
                = new List<UnitLogDefinitionItem>()
				{
					RDUnitLogHelper.CreateItemShiftSpeedSw(),
					RDUnitLogHelper.CreateItemShiftSpeed(),
					RDUnitLogHelper.CreateItemSynchroCs(),
				};

            #endregion
        }

        public RdM9050SGSUnit(byte slotNo)
            : base(slotNo)
        {
            // Overrides the spec set by the base constructor; every instance shares this one
            // object.
            this.spec = unitSpec;
        }
    }
}
