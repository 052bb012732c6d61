/*
 * Builds one static UnitSpec for this unit type and gives it to every instance: category RD,
 * series 0x2, unit 0x4, one BLE connection. Like Fd6770Unit, it lists two firmware generations
 * that point at its own series and unit numbers. It also adds two unit-log items, shift speed and
 * adjust level. Rd6870GSUnit derives from this class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// RD-6770ユニット
    /// </summary>
    public class Rd6770Unit : Unit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec rd6770Spec;
        
        
        public static UnitSpec Spec
        {
            get { return rd6770Spec; }
        }
        
        static Rd6770Unit()
        {
            // RD-6770
            rd6770Spec = new UnitSpec
            {
                Category = UnitCategory.RD,
                SeriesNo = 0x2,
                UnitNo = 0x4,
                ModelNo = "RD-6770",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            // Kept out of the first initializer because the generation entries read
            // rd6770Spec.SeriesNo and UnitNo, and the field would still be null there.
            rd6770Spec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "RD6770",
                    DownloadFileName = new string[] { "RD6770" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // Generation 0x00 (substrate 0x01) uses a default BootloaderVersion,
                            // and generation 0x02 (substrate 0x02) specifies BootloaderVersion(3,
                            // 2, 0, 0).
                            GenerationNo = 0x00,     SubstrateNo = 0x01,     BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = rd6770Spec.SeriesNo,          FirmwareUnitNo = rd6770Spec.UnitNo
                        },
                        new UnitGenerationInfo
                        {
                            GenerationNo = 0x02,     SubstrateNo = 0x02,     BootloaderVersion = new BootloaderVersion(3, 2, 0, 0),
                            FirmwareSeriesNo = rd6770Spec.SeriesNo,          FirmwareUnitNo = rd6770Spec.UnitNo
                        }
                    }
                }
            };
            // Items are stored in the order written, shift speed first and then adjust level.
            rd6770Spec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                RDUnitLogHelper.CreateItemShiftSpeed(),
                RDUnitLogHelper.CreateItemAdjustLevel(),
            };
        }
        
        public Rd6770Unit(byte slotNo)
            : base(slotNo)
        {
            this.spec = rd6770Spec;
        }
    }
}
