/*
 * Holds one unit's recognition state for the preset wizard: the spec the user selected, the spec
 * being targeted, and the live unit. Assigning TargetUnitSpec picks a setting helper, first by
 * model number and then by category, and replaces Settings with that helper's definitions, each
 * tied to the new spec. A spec with no matching helper gets an empty Settings list. Settings
 * should be read only after TargetUnitSpec is set, and a later direct assignment to Settings
 * replaces the derived list.
 */
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.InitialSetting;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    public class UnitWorkingData
    {
        public UnitSpec SelectedUnitSpec { get; set; }

        private UnitSpec targetUnitSpec;
        public UnitSpec TargetUnitSpec
        {
            get { return this.targetUnitSpec; }
            set
            {
                this.targetUnitSpec = value;
                // The value must not be null, because GetHelper reads its ModelNo before any
                // check.
                this.Helper = GetHelper(this.targetUnitSpec);
                if (this.Helper != null)
                {
                    this.Settings = this.Helper.GetSettingDefinitions();
                    // Each definition is given the new spec as its TargetUnit so that items from
                    // the helper refer to this unit.
                    foreach (var setting in this.Settings)
                    {
                        setting.TargetUnit = this.targetUnitSpec;
                    }
                }
                else
                {
                    this.Settings = Enumerable.Empty<SettingItem>();
                }
            }
        }

        public Unit TargetUnit { get; set; }

        public UnitSettingHelper Helper { get; private set; }

        public IEnumerable<SettingItem> Settings { get; set; }

        /// <summary>
        /// Either spec may still be null, so UnknownUnit.Spec stands in for it. This keeps the text
        /// usable before recognition has finished.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "#<UnitRecognitionResult {0} => {1}>",
                (this.SelectedUnitSpec ?? UnknownUnit.Spec).ModelNo,
                (this.TargetUnitSpec ?? UnknownUnit.Spec).ModelNo);
        }

        private static UnitSettingHelper GetHelper(UnitSpec spec)
        {
            // Exact model numbers are checked before the category, so a listed model takes
            // precedence. For example, SC-E6000 gets ScE6000SettingHelper whatever its Category
            // is.
            switch (spec.ModelNo)
            {
                case "SM-BMR1":
                case "SM-BMR2":
                case "SM-BTR2":
                case "BM-DN100":
                case "BT-DN110":
                    return new BmrSettingHelper(spec);
                case "SC-S705":
                case "SC-M9050":
                case "SC-MT800":
                case "SC-M9051":
                    return new ScSettingHelper(spec);
                case "SC-E6000":
                case "SC-E6010":
                case "SC-E8000":
                    return new ScE6000SettingHelper(spec);
                case "MU-S705":
                    return new MuSettingHelper(spec);
                case "FD-6870":
                case "FD-9070":
                case "FD-M9050":
                case "FD-M9070":
                case "FD-M8070":
                case "FD-R9150":
                case "FD-R8050":
                    return new FdSettingHelper(spec);
            }
            switch (spec.Category)
            {
                case UnitCategory.DU:
                    return new DuSettingHelper(spec);
                case UnitCategory.SW:
                case UnitCategory.ST:
                    return new SwSettingHelper(spec);
                case UnitCategory.SUSSW:
                    return new SusSwitchSettingHelper(spec);
                case UnitCategory.FSUS:
                case UnitCategory.RSUS:
                    return new SusSettingHelper(spec);
                case UnitCategory.RD:
                    return new RdSettingHelper(spec);
                default:
                    // Returns null when neither the model nor the category matches, and the setter
                    // then uses an empty Settings list.
                    return null;
            }
        }
    }
}
