/*
 * Holds one unit's state during the setup wizard: the spec the user picked, the spec actually
 * worked on, the connected unit, and the setting items together with the helper that defines and
 * applies them. Assigning the target spec chooses the helper, first by model number and then by
 * category, and rebuilds the setting list from that helper.
 */
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    public class UnitWorkingData
    {
        private UnitSpec targetUnitSpec;

        /// <summary>
        /// ユーザーがリストを選択して確定されたときにセットされるスペック。
        /// </summary>
        public UnitSpec SelectedUnitSpec { get; set; }

        /// <summary>
        /// 実際の作業対象となるスペック。
        /// </summary>
        public UnitSpec TargetUnitSpec
        {
            get
            {
                return this.targetUnitSpec;
            }
            set
            {
                // Every assignment, even of the same spec, replaces Helper and Settings with fresh
                // definitions, so earlier edits to the items are lost. The value must not be null,
                // because GetHelper reads its model number.
                this.targetUnitSpec = value;
                this.Helper = GetHelper(targetUnitSpec);
                if (this.Helper != null)
                {
                    this.Settings = this.Helper.GetSettingDefinitions();
                }
                else
                {
                    // A unit without a helper gets an empty list instead of null. Once a spec has
                    // been set, callers can search Settings without a null check.
                    this.Settings = Enumerable.Empty<SettingItem>();
                }
            }
        }

        /// <summary>
        /// unit型の対象。
        /// </summary>
        public Unit TargetUnit { get; set; }

        /// <summary>
        /// Unitの機種毎に範囲は違うの残したほうが良い。
        /// </summary>
        public UnitSettingHelper Helper { get; private set; }

        /// <summary>
        /// 設定される値。
        /// </summary>
        public IEnumerable<SettingItem> Settings { get; private set; }

        /// <summary>
        /// デバッグ表示用
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A missing spec prints as the unknown unit's model number instead of failing.
            return "#<UnitRecognitionResult " +
                (this.SelectedUnitSpec ?? UnknownUnit.Spec).ModelNo +
                " => " +
                (this.TargetUnitSpec ?? UnknownUnit.Spec).ModelNo +
                ">";
        }

        /// <summary>
        /// 指定されたスペックについて、そのスペックの設定に対応した設定支援用ヘルパーインスタンスを
        /// 返します。
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        private static UnitSettingHelper GetHelper(UnitSpec spec)
        {
            switch (spec.ModelNo)
            {
                // 固有設定項目を持っているものは個別にハンドリングする
                case DuSettingHelper.SupportedModelNo: return new DuSettingHelper(spec);
                case ScSettingHelper.SupportedModelNo: return new ScSettingHelper(spec);
                case "MU-S705": return new MuSettingHelper(spec);
                default: break;
            }
            // Model numbers are checked first, so a listed model gets its own helper even when its
            // category is one of the switch categories.
            switch (spec.Category)
            {
                // シフター関係には、共通の設定機能を与える
                case UnitCategory.SW_SC:
                case UnitCategory.SW_SE:
                    return new SwSettingHelper(spec);
                default: break;
            }

            // 該当なし
            return null;
        }
    }
}
