using System;

namespace Torvofen.EtubeProject.WizardView.SwitchCustomize
{
    /// <summary>
    /// サスペンションスイッチの設定完了画面。設定したスイッチの位置(左右)を示す。
    /// </summary>
    public class SwitchCustomizeCompletePanel : MessagePanel
    {
        public SwitchCustomizeCompletePanel()
        {
            this.Name = "SwitchCustomizeCompletePanel";
            this.LeftButtonVisible = false;
            this.RightButtonVisible = false;
            this.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
        }

        /// <summary>
        /// 点灯させるLEDの方向
        /// </summary>
        public SwitchPosition SwitchPosition { get; set; }

        internal override void OnStart()
        {
            base.OnStart();
            this.Message = GetCommonText("SettingsFinishNormally") + Environment.NewLine
                + GetLocalText(this.SwitchPosition == SwitchPosition.Left ? "MsgLeft" : "MsgRight");
        }
    }
}
