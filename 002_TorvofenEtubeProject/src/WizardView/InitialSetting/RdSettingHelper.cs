using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// リアディレイラー。RD自身の設定項目はなく、歯数パターンとギヤポジション制御はFDのシフトモード(FdSettingHelper)が書く。
    /// </summary>
    public class RdSettingHelper : UnitSettingHelper
    {
        public RdSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            return Enumerable.Empty<SettingItem>();
        }
    }
}
