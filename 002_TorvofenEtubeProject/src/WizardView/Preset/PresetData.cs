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
        /// ユニットの名前の設定値を変える。その設定値が無ければ足す。
        /// </summary>
        public SettingValue SetValue(UnitSpec spec, string name, string value)
        {
            IEnumerable<SettingValue> values;
            var settings = (this.UnitSettings.TryGetValue(spec, out values) ? values : Enumerable.Empty<SettingValue>()).ToList();
            var setting = settings.FirstOrDefault(v => v.Name == name);
            if (setting == null)
            {
                setting = new SettingValue(name, value);
                settings.Add(setting);
            }
            setting.Value = value;
            this.UnitSettings[spec] = settings;
            return setting;
        }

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
