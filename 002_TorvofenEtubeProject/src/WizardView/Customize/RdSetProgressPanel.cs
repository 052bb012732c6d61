using System.Collections.Generic;
using System.Linq;
using System.Text;
using Commons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// 設定画面(SettingCustomizePanel)で変えた設定を、ユニットごとのヘルパーで書き込む進捗画面
    /// </summary>
    public class RdSetProgressPanel : SettingProgressPanel
    {
        /// <summary>
        /// 書き込むユニットごとの作業データ(TargetUnitが書き込み先)
        /// </summary>
        public IEnumerable<UnitWorkingData> WorkingDataSet { get; set; }

        protected override void OnSetStarting()
        {
            this.WorkingDataSet.ForEach(d => d.TargetUnit.Status = UnitStatus.Processing);
        }

        /// <summary>
        /// ユニットごとにヘルパーで書き込む。失敗したユニットがあっても残りは書き、全部成功したときだけユニットデータを取得する。
        /// </summary>
        protected override bool SetSettings()
        {
            bool success = true;
            var units = new List<Unit>();
            foreach (var uwd in this.WorkingDataSet)
            {
                if (this.IsWorkCanceling)
                {
                    return false;
                }
                bool result = uwd.Helper == null || uwd.Helper.SetSettings(uwd);
                // スイッチタイプの変更でユニットが置き換わることがあるので、書き込み後のユニットを使う
                uwd.TargetUnit.Status = result ? UnitStatus.SettingEnd : UnitStatus.SettingNG;
                units.Add(uwd.TargetUnit);
                success &= result;
            }
            if (success)
            {
                UnitDataManager.OnCustomizeCompleted().AcquireUnitData(units);
            }
            return success;
        }

        protected override string OnSetCompleted()
        {
            var msg = new StringBuilder();
            msg.AppendLine(GetCommonText("SettingsFinishNormally"));
            foreach (var uwd in this.WorkingDataSet)
            {
                msg.AppendLine();
                msg.AppendLine(uwd.TargetUnit.UnitSpec.ModelNo);
                foreach (var item in uwd.Settings.Where(s => s.Visible))
                {
                    msg.AppendLine("    " + item.DisplayName + ":  " + item.DisplayValueText);
                }
            }
            return msg.ToString();
        }
    }
}
