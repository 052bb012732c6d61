/*
 * Derives from Rd6770Unit but hides its static Spec with its own: category RD, series 0x0F, unit
 * 0x04, BLE connection, and an empty CustomizeSpec. The firmware spec has one download file and a
 * single generation entry. Rd7970AUnit reads this spec's numbers for its own firmware entry.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class Rd6770AUnit : Rd6770Unit
    {
        #region スペック定義

        public new static UnitSpec Spec
        {
            get
            {
                return unitSpec;
            }
        }
        private static UnitSpec unitSpec;

        static Rd6770AUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 0x0F,
                UnitNo = 0x04,
                ModelNo = "RD-6770-A",
                MinimumBootloaderGenerationNo = 0x02,
                MaxConnectCount = 0x01,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "RD6770A",
                    DownloadFileName = new string[]{
                        "RD6770A"
                    },

                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo(){
                            // Reads the series and unit numbers back from unitSpec, which is
                            // already assigned because the initializer above has finished.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo  = unitSpec.SeriesNo,
                            FirmwareUnitNo  = unitSpec.UnitNo
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The base constructor runs first; assigning spec afterwards means this class's definition
        /// is the one left in the field.
        /// </summary>
        public Rd6770AUnit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = unitSpec;
        }

        #endregion
    }
}
