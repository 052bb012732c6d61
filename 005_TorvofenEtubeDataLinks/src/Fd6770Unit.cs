/*
 * Builds one static UnitSpec for this unit type and hands it to every instance through the
 * constructor, so all instances share that single object. The spec sets category FD, series 0x2,
 * unit 0x3, one BLE connection, and firmware with two generation entries. Fd6870Unit derives from
 * this class and replaces the spec after this constructor has run.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FD-6770ユニット
    /// </summary>
    public class Fd6770Unit : Unit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec fd6770Spec;
        
        
        public static UnitSpec Spec
        {
            get { return fd6770Spec; }
        }
        
        static Fd6770Unit()
        {
            // FD-6770
            fd6770Spec = new UnitSpec
            {
                Category = UnitCategory.FD,
                SeriesNo = 0x2,
                UnitNo = 0x3,
                ModelNo = "FD-6770",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            // Assigned in a separate statement because the generation entries read
            // fd6770Spec.SeriesNo and UnitNo, and the field is still null until the first object
            // initializer has finished.
            fd6770Spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "FD6770",
                    DownloadFileName = new string[] { "FD6770" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // Generation 0x00 on substrate 0x01 gets a default BootloaderVersion,
                            // while generation 0x02 on substrate 0x02 names BootloaderVersion(3,
                            // 2, 0, 0); both reuse this spec's own series and unit numbers.
                            GenerationNo = 0x00,     SubstrateNo = 0x01,     BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = fd6770Spec.SeriesNo,          FirmwareUnitNo = fd6770Spec.UnitNo
                        },
                        new UnitGenerationInfo
                        {
                            GenerationNo = 0x02,     SubstrateNo = 0x02,     BootloaderVersion = new BootloaderVersion(3, 2, 0, 0),
                            FirmwareSeriesNo = fd6770Spec.SeriesNo,          FirmwareUnitNo = fd6770Spec.UnitNo
                        }
                    }
                }
            };
        }
        
        public Fd6770Unit(byte slotNo)
            : base(slotNo)
        {
            this.spec = fd6770Spec;
        }
    }
}
