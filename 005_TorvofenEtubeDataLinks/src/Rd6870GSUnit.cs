/*
 * Subclass of Rd6770Unit with its own static spec: category RD, series 0x7, unit 0x4, part 0x01,
 * one BLE connection. Its single firmware generation takes its series and unit numbers from
 * Rd9070Unit's spec. Its unit log puts a synchro item ahead of the two items Rd6770Unit also logs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// RD-6870-GSユニット
    /// </summary>
    public class Rd6870GSUnit : Rd6770Unit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec unitSpec;
        
        
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
        
        static Rd6870GSUnit()
        {
            // RD-6870-GS
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.RD,
                SeriesNo = 0x7,
                UnitNo = 0x4,
                PartNo = 0x01,
                ModelNo = "RD-6870-GS",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "RD9070",
                    DownloadFileName = new string[] { "RD9070" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // The firmware identity is Rd9070Unit's, not this spec's 0x7/0x4,
                            // matching the RD9070 file names above. That spec has to be built
                            // before this static constructor reads it.
                            GenerationNo = 0x00, SubstrateNo = 0x01, BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = Rd9070Unit.Spec.SeriesNo, FirmwareUnitNo = Rd9070Unit.Spec.UnitNo
                        }
                    }
                }
            };
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                RDUnitLogHelper.CreateItemSynchroCs(),
                RDUnitLogHelper.CreateItemShiftSpeed(),
                RDUnitLogHelper.CreateItemAdjustLevel(),
            };
        }
        
        public Rd6870GSUnit(byte slotNo)
            : base(slotNo)
        {
            // Overwrites the Rd6770Unit spec that the base constructor set just before.
            this.spec = unitSpec;
        }
    }
}
