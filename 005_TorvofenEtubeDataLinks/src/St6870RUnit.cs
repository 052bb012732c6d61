/*
 * Counterpart of St6870LUnit, also a SwitchFunctionalUnit with one shared static spec. Its
 * category, series, unit, connection count, supported conditions, RequireDflySettingVersion,
 * firmware and log keys all match St6870LUnit. Among the numeric identifiers, only PartNo differs,
 * 0x02 here against 0x01. Beyond PartNo and ModelNo, the two classes differ only in the numeric
 * arguments of their button definitions.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ST-6870-Rユニット
    /// </summary>
    public class St6870RUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec unitSpec;
        
        
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
        
        static St6870RUnit()
        {
            // ST-6870-R
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x7,
                UnitNo = 0x1,
                PartNo = 0x02,
                ModelNo = "ST-6870-R",
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<Commons.EtubeTuple<byte, string>>()
                    {
                        Commons.EtubeTuple.Create((byte)SwitchConditionType.FCU, "Front Shift Up"),
                        Commons.EtubeTuple.Create((byte)SwitchConditionType.FCD, "Front Shift Down"),
                        Commons.EtubeTuple.Create((byte)SwitchConditionType.RCU, "Rear Shift Up"),
                        Commons.EtubeTuple.Create((byte)SwitchConditionType.RCD, "Rear Shift Down"),
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St9070_DFly,
            };
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "ST9070",
                    DownloadFileName = new string[] { "ST9070" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // Points at St9070LUnit.Spec even here, so both St6870 classes report
                            // the same firmware series and unit numbers.
                            GenerationNo = 0x00, SubstrateNo = 0x01, BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St9070LUnit.Spec.SeriesNo, FirmwareUnitNo = St9070LUnit.Spec.UnitNo
                        }
                    }
                }
            };
            // Same four keys as St6870LUnit, so "SwitchSc" and "SwitchSp" again do not equal the
            // key names GetKeyName returns for Sc and Sprinter.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSc"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp"),
            };
        }
        
        public St6870RUnit(byte slotNo)
            : base(slotNo)
        {
            // The base constructor runs first, so this assignment decides the instance's spec.
            this.spec = unitSpec;
        }
        
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // X on SW_A takes 3 and Y on SW_B takes 2, where St6870LUnit uses 0 and 1. Sprinter on
            // SW_C takes two arguments, 2 and 0, where the left unit passes only 3. Sc stays on
            // SW_S with customization and diagnosis disabled. A new array is returned on each
            // call.
            return new[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 3),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 2),
                new SwitchButton(SwitchButtonType.Sc, SwitchConditionType.SW_S) { IsCustomizeEnabled = false, IsDiagnosisEnabled = false },
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 2, 0),
            };
        }
    }
}
