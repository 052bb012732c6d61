/*
 * Defines the SW-R9150-R switch as a SwitchFunctionalUnit with a static UnitSpec that is built
 * once and shared by all instances. The spec lists the four shift conditions the switch can be set
 * to, and reuses the STR9150 firmware files keyed to StR9150LUnit's series and unit numbers. It
 * also registers one unit log item that reads the X button's current condition. The override at
 * the end supplies the button layout the base class works with.
 */
#region Using

using System.Collections.Generic;
using System.Linq;
using static Torvofen.EtubeData.Constants;
using Commons;
using Torvofen.EtubeCommons;

#endregion

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// unit class for SW-R9150-R
    /// </summary>
    public class SwR9150RUnit : SwitchFunctionalUnit
    {
        #region Private

        /// <summary>
        /// Backing store for Spec; each constructor copies this reference into the inherited spec
        /// field.
        /// </summary>
        private static UnitSpec swSpec;

        #endregion

        #region Static Constructor

        /// <summary>
        /// The runtime runs this once, before the first instance is created or Spec is first read.
        /// </summary>
        static SwR9150RUnit()
        {
            //Add this Unit's spec
            swSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = (byte)0x03,
                ModelNo = "SW-R9150-R",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 6,
                IsBleConnection = true,
                Customize = new SwitchCustomizeSpec()
                {
                    SupportConditions = new List<EtubeTuple<byte, string>>()
                    {
                        EtubeTuple.Create((byte)0x00, "Front Shift Up"),
                        EtubeTuple.Create((byte)0x01, "Front Shift Down"),
                        EtubeTuple.Create((byte)0x02, "Rear Shift Up"),
                        EtubeTuple.Create((byte)0x03, "Rear Shift Down"),
                    }
                },
                RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly,
            };

            // The generation entries read StR9150LUnit.Spec, which runs that class's static
            // constructor if it has not run yet. They carry that unit's series and unit numbers
            // rather than this unit's own.
            swSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "STR9150",
                    DownloadFileName = new string[] { "STR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo[] { 
                        new UnitGenerationInfo() { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(), FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo, FirmwareUnitNo = StR9150LUnit.Spec.UnitNo },
                },
                },

                BootPatchSpec = new FirmwareFileSpec()
                {
                    BaseFileName = BootBatchIdentifier.Revision05,
                    UnitGenerationSpecs = new UnitGenerationInfo[] { 
                        new UnitGenerationInfo() { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new BootloaderVersion(), FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo, FirmwareUnitNo = StR9150LUnit.Spec.UnitNo },
                },
                },
            };

            // The delegate is not run while the spec is built; it runs later for each slot number
            // it is given.
            swSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
              new UnitLogDefinitionItem()
              { 
                  Key = "SwitchX",
                  UnitKey = null,
                  GetUnitLogData =  (slotNo) =>
                  {
                      // as binds tighter than ??. The live unit for the slot is used when it is a
                      // SwitchFunctionalUnit; otherwise the first preset connecting unit with the
                      // same slot number is used.
                      var swUnit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ??
                          UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                      // If LoadSwitchCondition returns false, the log item yields null instead of
                      // a button value.
                      if (!swUnit.LoadSwitchCondition())
                      {
                          return null;

                      }
                      // First throws InvalidOperationException when Buttons holds no X button.
                      var switchX = swUnit.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
                      return switchX.ConditionValue;
                  },
              },
            };
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotNo">Slot No</param>
        public SwR9150RUnit(byte slotNo)
            : base(slotNo)
        {
            // The static constructor has finished, so swSpec is set; the value the base
            // constructor left in spec is replaced.
            base.spec = swSpec; //Use "spec" define in base class
        }

        /// <summary>
        /// Static spec for SW-R9150-R
        /// </summary>
        public static UnitSpec Spec { get { return swSpec; } }

        /// <summary>
        /// Create a switch button definition.
        /// </summary>
        /// <returns>Switch button IEnumerable</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Declares two buttons: X with SW_S and Dummy with SW_A. The third arguments are
            // passed unchanged to SwitchButton.
            return new SwitchButton[] 
            { 
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 2),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 15),
            };
        }
    }
}
