/*
 * Builds the per-button condition settings for a switch unit and writes the chosen conditions to
 * the device. The constructor makes a placeholder unit from the spec's model number and uses its
 * buttons as the template for which settings exist and what their defaults are.
 * GetSettingDefinitions creates one selection item for each customizable button, with guide images
 * where the model has them. SetSettings may first swap the connected unit for one of the spec's
 * switch type. It then maps each setting's name back to its button type and sends all the
 * conditions in one call.
 */
namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    using Commons;
    using Torvofen.EtubeCommons;
    using Torvofen.EtubeDataLinks;
    using Torvofen.EtubeProject.WizardView.Preset;
    using System.Collections.Generic;
    using System.Linq;
    using Customize;
    /// <summary>
    /// SW report setting.
    /// </summary>
    public class SwSettingHelper : UnitSettingHelper
    {
        /// <summary>
        /// Dummy unit.
        /// 初期ボタン条件取得用.
        /// </summary>
        private readonly SwitchFunctionalUnit dummyUnit;

        /// <summary>
        /// Switch buttons which can be customized.
        /// </summary>
        private readonly IEnumerable<SwitchButton> customizableButtons;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="spec">Target unit's spec.</param>
        public SwSettingHelper(UnitSpec spec)
            : base(spec)
        {
            // Slot 255 is used for this placeholder unit, which is never written to. It only
            // supplies the button layout and default conditions for the model.
            this.dummyUnit = Unit.From(255, spec.ModelNo) as SwitchFunctionalUnit;
            // Removable buttons are enabled so that they also appear in the definitions and the
            // name map.
            this.dummyUnit.Buttons.Where(b => b.IsRemovable).ForEach(b => b.IsEnabled = true);
            // This is a deferred query, so it is re-evaluated against the placeholder's buttons
            // each time it is enumerated.
            this.customizableButtons = this.dummyUnit.Buttons.Where(b => b.IsCustomizeEnabled);
        }

        /// <summary>
        /// Get setting item definitions.
        /// </summary>
        /// <returns>Collection of <see cref="SettingItem" /></returns>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            // Every button offers the same condition list, taken from the spec's customize data as
            // pairs of value and display text.
            var swCustomize = this.UnitSpec.Customize as SwitchCustomizeSpec;
            List<SettingItem> settings = new List<SettingItem>();

            foreach (var b in this.customizableButtons)
            {
                SelectableSettingItem ss = new SelectableSettingItem()
                {
                    Name = b.ButtonType.GetKeyName(),
                    DisplayName = b.ButtonType.GetName(),
                    Selections = swCustomize.SupportConditions.Select(cond => new SelectableSettingItem.SelectionItem(cond.Item1.ToString(), cond.Item2)),
                };
                // The default is the selection whose value string matches the button's default
                // condition. First throws if the supported conditions have no such value.
                ss.SelectedItem = ss.Selections.First(sel => sel.Value == b.DefaultConditionValue.ToString());

                // Finds the first guide set for this model that covers this button. The set's back
                // image and this button's front image are then attached to the item.
                SwitchGuideSet set = GuideSettings.Of[this.UnitSpec.ModelNo].FirstOrDefault(@set => @set.Buttons.Any(b2 => b2.Key == b.ButtonType));
                if (set != null)
                {
                    ss.BackGuideInfo = set.Back;
                    ss.FrontGuideInfo = set.Buttons.First(b2 => b2.Key == b.ButtonType).Value;
                }
                settings.Add(ss);
            }

            return settings;
        }

        /// <summary>
        /// Set settings of unit by items.
        /// </summary>
        /// <param name="uwd">Unit working data.</param>
        /// <returns>Success: true</returns>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            var settings = uwd.Settings;
            var unit = uwd.TargetUnit;

            // The unit is rebuilt only when it can change its switch type, the spec names a type,
            // and that type differs from the unit's current one.
            if (unit is ISwitchTypeVariable && this.UnitSpec.SwitchType != null && this.UnitSpec.SwitchType != unit.UnitSpec.SwitchType)
            {
                var swTypeVariableUnit = unit as ISwitchTypeVariable;

                Unit newUnit = swTypeVariableUnit.SetSwitchType(this.UnitSpec.SwitchType.Value);
                if (newUnit == null)
                {
                    return false;
                }

                // ToArray builds the new list before the update call, so the deferred Where is
                // read while the old unit is still in the manager's list.
                var oldUnits = UnitManager.AllConnectingUnitList.Where(u => u != swTypeVariableUnit);
                var newUnits = oldUnits.Concat(new Unit[] { newUnit }).ToArray();

                UnitManager.UpdateConnectedUnitList(newUnits, false);

                // Later steps, and the caller through uwd, now work with the replacement unit.
                uwd.TargetUnit = unit = newUnit;
            }

            // dictionary of settingName -> buttonType
            var settingNameToButtonTypeDictionary = new Dictionary<string, SwitchButtonType>();
            // The map covers all the placeholder's buttons, not only the customizable ones.
            // Dictionary.Add requires each key name to be distinct.
            foreach (var b in this.dummyUnit.Buttons)
            {
                var settingName = b.ButtonType.GetKeyName();
                settingNameToButtonTypeDictionary.Add(settingName, b.ButtonType);
            }

            try
            {
                var conditions = new Dictionary<SwitchButtonType, byte>();
                foreach (var setting in settings)
                {
                    // A setting name with no matching button throws here, and the catch returns
                    // false.
                    var buttonType = settingNameToButtonTypeDictionary[setting.Name];
                    var value = byte.Parse(setting.SettingValue.ToString());
                    // The indexer is used, so if a button type repeats, its last value wins.
                    conditions[buttonType] = value;
                }

                var swUnit = unit as SwitchFunctionalUnit;
                // The current switch conditions are loaded once before writing, and a failed load
                // stops the operation.
                if (!swUnit.IsButtonConditionLoaded)
                {
                    var loadResult = swUnit.LoadSwitchCondition();
                    if (!loadResult)
                    {
                        return false;
                    }
                }

                // The result of this single batch write is the method's result.
                return swUnit.SetSwitchCondition(conditions);
            }
            catch (System.Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }
    }
}
