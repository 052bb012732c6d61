using System;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチのタイプ(シフト用/アシスト用)を反対のタイプに書き換える進捗画面
    /// </summary>
    public class SwitchTypeSetProgressPanel : SettingProgressPanel
    {
        /// <summary>
        /// タイプを変えるスイッチ
        /// </summary>
        public Unit TargetUnit { get; set; }

        /// <summary>書き換え後のユニット</summary>
        private Unit changedUnit;

        protected override void OnSetStarting()
        {
            this.TargetUnit.Status = UnitStatus.Processing;
        }

        /// <summary>
        /// 反対のタイプを書き込み、返されたユニットで接続中のユニット一覧を置き換える。
        /// </summary>
        protected override bool SetSettings()
        {
            var variable = (ISwitchTypeVariable)this.TargetUnit;
            var switchType = variable.GetOppositionSwitchValue();
            this.changedUnit = switchType.HasValue ? variable.SetSwitchType(switchType.Value) : null;
            if (this.changedUnit == null)
            {
                return false;
            }
            var units = UnitManager.AllConnectingUnitList.Where(u => u != this.TargetUnit).Concat(new[] { this.changedUnit }).ToArray();
            UnitManager.UpdateConnectedUnitList(units, false);
            UnitDataManager.OnCustomizeCompleted().AcquireUnitData(this.changedUnit);
            return true;
        }

        protected override string OnSetCompleted()
        {
            this.changedUnit.Status = UnitStatus.SettingEnd;
            string message = GetCommonText("SettingsFinishNormally") + Environment.NewLine + Environment.NewLine
                + this.changedUnit.UnitSpec.ModelNo;
            // 書き換えたタイプが今の車種で使えない組み合わせなら知らせる
            if (!SwitchUnitCommon.CheckUnChangedCondition(this.changedUnit))
            {
                message += Environment.NewLine + Environment.NewLine + GetLocalText("Msg1");
            }
            return message;
        }

        protected override void OnSetFailed()
        {
            this.TargetUnit.Status = UnitStatus.SettingNG;
        }
    }
}
