using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットデータ。ユニットごとの設定値とコメントを持つ。
    /// </summary>
    public class PresetData
    {
        public PresetData()
        {
            this.UnitSettings = new Dictionary<UnitSpec, IEnumerable<SettingValue>>();
            this.Comment = string.Empty;
        }

        /// <summary>
        /// ユニットごとの設定値
        /// </summary>
        public IDictionary<UnitSpec, IEnumerable<SettingValue>> UnitSettings { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 設定値まで複製したプリセットデータを返す。
        /// </summary>
        public PresetData Clone()
        {
            return new PresetData()
            {
                UnitSettings = this.UnitSettings.ToDictionary(
                    s => s.Key,
                    s => (IEnumerable<SettingValue>)s.Value.Select(v => new SettingValue(v)).ToList()),
                Comment = this.Comment,
            };
        }
    }
}
