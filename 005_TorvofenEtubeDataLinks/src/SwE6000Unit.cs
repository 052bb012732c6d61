/*
 * Describes the generic SW-E6000 switch with a static UnitSpec, marked IsDummy, that every
 * instance shares. It has the same series number, unit number and SWE6000 firmware file as
 * SwE6000RUnit, but it does not set SwitchType, MaxConnectCount or Customize. Its log items carry
 * only the keys SwitchType, SwitchX, SwitchY and SwitchZ, with no value or text delegates.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public class SwE6000Unit : Unit
    {
        static UnitSpec unitSpec;

        static public UnitSpec Spec
        {
            get { return unitSpec; }
        }

        static SwE6000Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 8,
                UnitNo = 1,
                ModelNo = "SW-E6000",
                MinimumBootloaderGenerationNo = 2,
                IsDummy = true,

                IsBleConnection = true,
            };
            // Assigned after unitSpec exists because the generation entry reads unitSpec.SeriesNo
            // and unitSpec.UnitNo.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SWE6000",
                    DownloadFileName = new string[] { "SWE6000", },
                    UnitGenerationSpecs = new UnitGenerationInfo[] {
                        new UnitGenerationInfo {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    },
                },
            };

            // インスタンス作成先のクラスから参照したいものをここにセット
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                 new UnitLogDefinitionItem
                {
                    // Only Key is set here; UnitKey, GetUnitLogData and GetToShowValueInReport
                    // keep their defaults.
                    Key = "SwitchType"
                },

                new UnitLogDefinitionItem
                {
                    Key = "SwitchX"
                },

                new UnitLogDefinitionItem
                {
                    Key = "SwitchY"
                },

 new UnitLogDefinitionItem
                {
                    Key = "SwitchZ"
                }

            };
        }

        public SwE6000Unit(byte slotNo)
            : base(slotNo)
        {
            // Replaces the spec the Unit constructor set with the shared dummy spec.
            this.spec = unitSpec;
        }
    }
}
