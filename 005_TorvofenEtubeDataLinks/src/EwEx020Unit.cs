/*
 * Defines the EW-EX020 Di2 adapter. Its static UnitSpec matches EW-EX010's except for series 13,
 * model name and firmware base file name. Each instance is given that spec and an OtherCompanyUnit
 * as its system unit.
 */
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    public class EwEx020Unit : Di2AdapterFunctionalUnit
    {
        private static UnitSpec unitSpec;


        static EwEx020Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.Di2Adapter,
                UnitNo = 0x00,
                MinimumBootloaderGenerationNo = 2,
                SeriesNo = 13,
                ModelNo = "EW-EX020",
                MaxConnectCount = 1,
                IsMaster = true,
                Customize = null
            };
            // Built after the UnitSpec initializer so FirmwareSeriesNo and FirmwareUnitNo can copy
            // 13 and 0x00 from the spec already assigned to unitSpec.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "EWEX020",
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo
                        {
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

        public EwEx020Unit(byte slotNo)
            : base(slotNo)
        {
            this.spec = unitSpec;
            // CheckBoschSystem reads versions only for EwEx010Unit, so for this adapter the
            // OtherCompanyUnit keeps the NotConnecting status set here unless other code changes
            // it.
            this.SystemUnit = new OtherCompanyUnit()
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
