/*
 * Exposes two static read-only strings for unit selection; ChangeUnitText holds the Japanese
 * prompt asking the user to choose a unit.
 */
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.WizardView.SetInspectionModeOther
{
    public class SetInspectionCommon
    {
        public static readonly string SelectUnit = string.Empty;
        /// <summary>
        /// "ユニットを選択して下さい"
        /// </summary>
        public static readonly string ChangeUnitText = "ユニットを選択してください";
    }
}
