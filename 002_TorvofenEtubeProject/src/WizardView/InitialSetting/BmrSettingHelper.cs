using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// バッテリーマウント・内蔵バッテリー(マスターユニット)。設定項目はない。
    /// </summary>
    public class BmrSettingHelper : UnitSettingHelper
    {
        public BmrSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            return Enumerable.Empty<SettingItem>();
        }
    }
}
