/*
 * Defines the SW-R9160-R switch as a SwitchFunctionalUnit whose UnitSpec is built once in the
 * static constructor and shared by every instance through the inherited spec field. The spec lists
 * four selectable shift conditions, and points at the STR9150 firmware and boot patch tagged with
 * StR9150LUnit's series and unit numbers. It also adds a log item that reports the X button's
 * condition for a given slot. The button layout the base class relies on comes from the override
 * at the end.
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
    /// unit class for SW-R9160-R
    /// </summary>
    public class SwR9160RUnit : SwitchFunctionalUnit
    {
        #region Private

        /// <summary>
        /// Backing store for Spec, shared by all SW-R9160-R instances.
        /// </summary>
        private static UnitSpec unitSpec;

        #endregion

        #region Static Constructor

        /// <summary>
        /// The runtime runs this once, before the first instance or the first read of Spec, so
        /// unitSpec is ready when either happens.
        /// </summary>
        static SwR9160RUnit()
        {
            //Add this Unit's spec
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SW,
                SeriesNo = 17,
                UnitNo = 1,
                PartNo = (byte)0x07,
                ModelNo = "SW-R9160-R",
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

            // Reading StR9150LUnit.Spec here runs that class's static constructor if needed. The
            // firmware entries are tagged with its series and unit numbers, not with series 17,
            // unit 1 from this spec.
            unitSpec.Firmware = new FirmwareSpec()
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

            // The GetUnitLogData delegate is only stored here and runs later, once per slot number
            // it is called with.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
              new UnitLogDefinitionItem()
              { 
                  Key = "SwitchX",
                  UnitKey = null,
                  GetUnitLogData =  (slotNo) =>
                  {
                      // as binds tighter than ??. The unit registered for the slot is used if it
                      // is a SwitchFunctionalUnit, and the first preset connecting unit with that
                      // slot number is the fallback.
                      var swUnit = UnitManager.Get(slotNo) as SwitchFunctionalUnit ??
                          UnitManager.PresetConnectingUnitList.FirstOrDefault(u => u.SlotNo == slotNo) as SwitchFunctionalUnit;
                      // A false result from LoadSwitchCondition makes the log item return null
                      // instead of a condition value.
                      if (!swUnit.LoadSwitchCondition())
                      {
                          return null;

                      }
                      // First throws InvalidOperationException if no button of type X is present
                      // in Buttons.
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
        public SwR9160RUnit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor and after the static constructor, so unitSpec is set
            // and replaces the base value.
            base.spec = unitSpec; //Use "spec" define in base class
        }

        /// <summary>
        /// Static spec for SW-R9160-R
        /// </summary>
        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// Create a switch button definition.
        /// </summary>
        /// <returns>Switch button IEnumerable</returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // Declares the X button with SW_S and a Dummy button with SW_A. The numeric third
            // arguments go to SwitchButton as they are.
            return new SwitchButton[] 
            { 
                new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 2),
                new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 15),
            };
        }
    }
}
