using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// ユニットの種類ごとの設定項目の定義と、その書き込み。
    /// </summary>
    public abstract class UnitSettingHelper
    {
        protected UnitSettingHelper(UnitSpec spec)
        {
            UnitSpec = spec;
        }

        /// <summary>対象のユニットの仕様</summary>
        public UnitSpec UnitSpec { get; private set; }

        /// <summary>
        /// 自転車の情報(ブランド・モデル・名前)の設定項目を持つかどうか
        /// </summary>
        protected virtual bool NeedsBikeInformation
        {
            get { return false; }
        }

        /// <summary>
        /// このユニットの設定項目を、初期値を選んだ状態で返す。
        /// </summary>
        public abstract IEnumerable<SettingItem> GetSettingDefinitions();

        /// <summary>
        /// 設定項目がひとつ変わったとき、それに連動して変わる他の設定項目を更新して返す。
        /// 連動する項目がなければ空。
        /// </summary>
        public virtual IEnumerable<SettingItem> UpdateSettings(IEnumerable<UnitWorkingData> workingDataSet, SettingItem updatedItem)
        {
            return Enumerable.Empty<SettingItem>();
        }

        /// <summary>
        /// 設定項目の値をユニットに書き込む。このヘルパーが書き込む項目がなければ何もしない。
        /// </summary>
        public virtual bool SetSettings(UnitWorkingData uwd)
        {
            return true;
        }

        /// <summary>
        /// プリセットデータに保存されている値を、同じ名前の設定項目に移す。
        /// </summary>
        public virtual void ConvertPresetIntoInitialSetting(PresetData presetData, UnitWorkingData uwd)
        {
            IEnumerable<SettingValue> values;
            if (!presetData.UnitSettings.TryGetValue(uwd.TargetUnitSpec, out values))
            {
                return;
            }
            foreach (var item in uwd.Settings)
            {
                var value = values.FirstOrDefault(v => v.Name == item.Name);
                if (value != null)
                {
                    item.SettingValue = value.Value;
                    item.Enabled = value.Enable;
                    item.Visible = value.Visible;
                }
            }
        }

        /// <summary>
        /// 設定項目の値を、プリセットデータの同じ名前の設定値に戻す。
        /// </summary>
        public virtual void ConvertInitialSettingIntoPreset(UnitWorkingData uwd, PresetData presetData)
        {
            foreach (var item in uwd.Settings)
            {
                var value = presetData.SetValue(uwd.TargetUnitSpec, item.Name, Convert.ToString(item.SettingValue));
                value.Enable = item.Enabled;
                value.Visible = item.Visible;
            }
        }
    }
}
