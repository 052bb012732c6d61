/*
 * Defines an EWW-category unit with series 4 and unit 8. Its static spec carries only identity,
 * bootloader and connection limits, plus one firmware generation. Compared with the other unit
 * types here, it sets no BLE flag, no download file name, no customize spec and no unit log
 * definitions.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SMEWW01
    /// </summary>
    public class SmEww01Unit : Unit
    {
        private static UnitSpec unitSpec;
        static SmEww01Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.EWW,
                SeriesNo = 4,
                UnitNo = 8,
                ModelNo = "SM-EWW01",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
            };
            // Assigned after the spec exists, so the generation entry can copy its series and unit
            // numbers.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMEWW01",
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
        }
        public SmEww01Unit(byte slotNo)
            : base(slotNo)
        {
            // Every instance shares this one static spec.
            this.spec = unitSpec;
        }

        public static UnitSpec Spec { get { return unitSpec; } }
    }
}
