/*
 * Declares the RD-9070 unit as a subclass of Rd6770Unit that carries its own static UnitSpec. The
 * static constructor builds that spec in stages: identity fields first, then the firmware table
 * and the log definitions. Each instance constructor then points the inherited spec field at this
 * one shared object.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    // RD-9070 (電動RD)
    public class Rd9070Unit : Rd6770Unit
    {
        private static UnitSpec unitSpec;
        public static UnitSpec Spec => unitSpec;

        static Rd9070Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.RD,
                SeriesNo = 0x04,
                UnitNo = 0x04,
                ModelNo = "RD-9070",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec()
			};

            // Assigned after the initializer because the generation entry reads unitSpec.SeriesNo
            // and UnitNo, and an object initializer cannot refer to the object it is still
            // building.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "RD9070",
                    DownloadFileName = new string[]
                    {
                        "RD9070"
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        }
                    }
                }
            };

            // Three log items, all built by RDUnitLogHelper.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                RDUnitLogHelper.CreateItemSynchroCs(),
                RDUnitLogHelper.CreateItemShiftSpeed(),
                RDUnitLogHelper.CreateItemAdjustLevel()
            };
        }

        public Rd9070Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor, so any spec that Rd6770Unit set is replaced, and
            // every Rd9070Unit instance shares this single static object.
            spec = unitSpec;
        }
    }
}
