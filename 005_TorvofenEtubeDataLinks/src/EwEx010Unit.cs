/*
 * Defines the EW-EX010 Di2 adapter. A static constructor fills one UnitSpec (Di2Adapter category,
 * series 11, unit 0x00, at most one connection, master) and its firmware file spec. Each instance
 * is given that spec and a BoschUnit as its system unit.
 */
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class EwEx010Unit : Di2AdapterFunctionalUnit
    {
        private static UnitSpec unitSpec;

        static EwEx010Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.Di2Adapter,
                UnitNo = 0x00,
                MinimumBootloaderGenerationNo = 2,
                SeriesNo = 11,
                ModelNo = "EW-EX010",
                MaxConnectCount = 1,
                IsMaster = true,
                Customize = null
            };
            // Firmware is set after the initializer because unitSpec is still null inside its own
            // initializer. FirmwareSeriesNo and FirmwareUnitNo then copy 11 and 0x00 from the
            // finished spec.
            unitSpec.Firmware = new FirmwareSpec() {
                DcasFileSpec = new FirmwareFileSpec() {
                	BaseFileName = "EWEX010",
                	UnitGenerationSpecs = new UnitGenerationInfo[] {
                		new UnitGenerationInfo {
                			GenerationNo =0,
                			SubstrateNo = 1,
                			BootloaderVersion = new BootloaderVersion(),
                			FirmwareSeriesNo = unitSpec.SeriesNo,
                			FirmwareUnitNo = unitSpec.UnitNo
                		}
                	}
                }
            };
        }

        public EwEx010Unit(byte slotNo)
            : base(slotNo)
        {
            this.spec = unitSpec;
            // The BoschUnit starts as NotConnecting. CheckBoschSystem later sets its Version for
            // this adapter type.
            this.SystemUnit = new BoschUnit()
            {
                Status = UnitStatus.NotConnecting
            };
        }

        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
    }
}                   
