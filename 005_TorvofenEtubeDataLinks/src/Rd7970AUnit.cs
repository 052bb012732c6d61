/*
 * Describes an RD unit with series 0x0E, unit 0x04 and no customize spec. Its firmware entry takes
 * the base file name and the firmware series and unit numbers from Rd6770AUnit. So its generation
 * entry carries that unit's numbers, not its own 0x0E/0x04.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class Rd7970AUnit : Unit
    {
        #region スペック定義

        public static UnitSpec Spec
        {
            get
            {
                return rd7970ASpec;
            }
        }
        private static UnitSpec rd7970ASpec;

        static Rd7970AUnit()
        {
            rd7970ASpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 0x0E,
                UnitNo = 0x04,
                ModelNo = "RD-7970-A",
                MinimumBootloaderGenerationNo = 0x02,
                MaxConnectCount = 0x01,
                Customize = null,
            };
            rd7970ASpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "RD6770A",
                    UnitGenerationSpecs = new UnitGenerationInfo[]{
                        new UnitGenerationInfo(){
                            // Reading Rd6770AUnit.Spec runs that class's static constructor if it
                            // has not run yet, so the values are filled in before they are copied
                            // here.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo  = Rd6770AUnit.Spec.SeriesNo,
                            FirmwareUnitNo  = Rd6770AUnit.Spec.UnitNo
                        }
                    }
                }
            };
        }

        public Rd7970AUnit(byte slotNo) : base(slotNo)
        {
            // スペックはstatic定義の固定
            spec = rd7970ASpec;
        }
        #endregion
    }
}
