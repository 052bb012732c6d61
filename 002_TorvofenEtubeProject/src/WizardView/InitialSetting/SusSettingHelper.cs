using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// サスペンション(フォーク/リアショック)の設定: サスペンションクラス
    /// </summary>
    public class SusSettingHelper : UnitSettingHelper
    {
        public static class SettingNames
        {
            public const string SuspensionClass = "SuspensionClass";
        }

        public SusSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// フォーク(FSUS)は CTD(0)/CD(1)、リアショック(RSUS)は CTD(BV)(0)/CD(1)/CTD(DISH) or DPS(2)。既定は0。
        /// </summary>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            var selections = this.UnitSpec.Category == UnitCategory.FSUS
                ? new[]
                {
                    new SelectableSettingItem.SelectionItem("0", "CTD"),
                    new SelectableSettingItem.SelectionItem("1", "CD"),
                }
                : new[]
                {
                    new SelectableSettingItem.SelectionItem("0", "CTD(BV)"),
                    new SelectableSettingItem.SelectionItem("1", "CD"),
                    new SelectableSettingItem.SelectionItem("2", "CTD(DISH) or DPS"),
                };
            var item = new SelectableSettingItem
            {
                Name = SettingNames.SuspensionClass,
                DisplayName = TextTableManager.GetCommonText("SuspensionClass"),
                Selections = selections,
            };
            item.SelectedItem = selections.First();
            return new SettingItem[] { item };
        }

        public override bool SetSettings(UnitWorkingData uwd)
        {
            var setting = uwd.Settings.FirstOrDefault(s => s.Name == SettingNames.SuspensionClass);
            if (setting == null)
            {
                return true;
            }
            try
            {
                return MuBaseUnit.SetSuspensionClass(uwd.TargetUnit.SlotNo, byte.Parse(setting.SettingValue.ToString()));
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }
    }
}
