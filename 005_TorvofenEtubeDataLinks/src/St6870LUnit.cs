/*
 * Switch unit derived from SwitchFunctionalUnit with one shared static spec: category ST, series
 * 0x7, unit 0x1, part 0x01, up to six connections over BLE. The spec lists four shift conditions
 * as supported customize targets and takes RequireDflySettingVersion from CompatibilityConfig. It
 * borrows St9070LUnit's firmware identity and logs four switch items. CreateSwitchButtonDefinition
 * overrides the base member that describes the unit's buttons and the switch condition each one
 * maps to.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ST-6870-Lユニット
    /// </summary>
    public class St6870LUnit : SwitchFunctionalUnit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec unitSpec;
        
        
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
        
        static St6870LUnit()
        {
            // ST-6870-L
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.ST,
                SeriesNo = 0x7,
                UnitNo = 0x1,
                PartNo = 0x01,
                ModelNo = "ST-6870-L",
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
                            // Series and unit numbers come from St9070LUnit.Spec, which must
                            // already be built, while this spec keeps its own 0x7/0x1/0x01.
                            GenerationNo = 0x00, SubstrateNo = 0x01, BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = St9070LUnit.Spec.SeriesNo, FirmwareUnitNo = St9070LUnit.Spec.UnitNo
                        }
                    }
                }
            };
            // GetKeyName gives "SwitchX" and "SwitchY" for X and Y, but "ScSwitch" and
            // "SprinterSwitch" for Sc and Sprinter, so the last two keys here are not the button
            // key names.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSc"),
                StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchSp"),
            };
        }
        
        public St6870LUnit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor, so this is the spec the instance ends up with.
            this.spec = unitSpec;
        }
        
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Returns four buttons: X on SW_A with argument 0, Y on SW_B with 1, Sprinter on SW_C
            // with 3, and Sc on SW_S with no numeric argument and both IsCustomizeEnabled and
            // IsDiagnosisEnabled set to false. A new array is built on every call.
            return new[]
            {
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 0),
                new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 1),
                new SwitchButton(SwitchButtonType.Sc, SwitchConditionType.SW_S) { IsCustomizeEnabled = false, IsDiagnosisEnabled = false },
                new SwitchButton(SwitchButtonType.Sprinter, SwitchConditionType.SW_C, 3),
            };
        }
    }
}
