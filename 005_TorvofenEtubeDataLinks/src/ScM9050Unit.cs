/*
 * Defines an SC-category switch unit. Its static spec gives series 9, unit 2, BLE connection, one
 * firmware generation and eight unit log items, and its button layout is a single adjust button.
 * The static constructor builds the spec once, and the instance constructor shares it with each
 * unit. CreateSwitchButtonDefinition, an override of SwitchFunctionalUnit, supplies the buttons.
 * Unlike the FD and RD specs, this initializer leaves Customize and PartNo at their defaults.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SC-M9050ユニット
    /// </summary>
    public class ScM9050Unit : SwitchFunctionalUnit
    {
        private static UnitSpec unitSpec;

        static ScM9050Unit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.SC,
                SeriesNo = 9,
                UnitNo = 2,
                ModelNo = "SC-M9050",
                MinimumBootloaderGenerationNo = 2,
                MaxConnectCount = 1,
                IsBleConnection = true,
            };

            #region Firmware

            // Kept apart from the spec initializer so the generation entry can read the series and
            // unit numbers already stored in unitSpec.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SCM9050",
                    DownloadFileName = new[] { "SCM9050" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        }
                    }
                }
            };

            #endregion

            #region UnitLog

            // Log items are created by name through SCUnitLogHelper: Beep, DisplayTime, and a
            // climb, trail and descend state for each of SusF and SusR.
            unitSpec.UnitLogDefinitions
                = new List<UnitLogDefinitionItem>()
				{
					SCUnitLogHelper.CreateUnitLogDefinitionItem("Beep"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("DisplayTime"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFClimbState"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRClimbState"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFTrailState"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRTrailState"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusFDescendState"),
					SCUnitLogHelper.CreateUnitLogDefinitionItem("SusRDescendState"),
				};

            #endregion
        }
        public ScM9050Unit(byte slotNo)
            : base(slotNo)
        {
            // Assigned after the base constructor has run, so all instances point at the same
            // static spec.
            this.spec = unitSpec;
        }
        public static UnitSpec Spec { get { return unitSpec; } }

        /// <summary>
        /// スイッチボタン定義を生成するメソッド
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // A new list is built on every call, so each caller gets its own collection.
            var buttons = new List<SwitchButton>();
            // The only button: type Adjust, condition None and third argument 0.
            buttons.Add(new SwitchButton(SwitchButtonType.Adjust, SwitchConditionType.None, 0));
            return buttons;
        }
    }
}
