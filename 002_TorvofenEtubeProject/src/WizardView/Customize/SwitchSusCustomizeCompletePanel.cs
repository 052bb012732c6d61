namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチとサスペンションの設定完了画面。書き込んだサスペンションの状態を持つ。
    /// </summary>
    public class SwitchSusCustomizeCompletePanel : TextFieldPanel
    {
        public byte RegSCFsusCLIMBMARK { get; set; }
        public byte RegSCRsusCLIMBMARK { get; set; }
        public byte RegSCFsusTRAILMARK { get; set; }
        public byte RegSCRsusTRAILMARK { get; set; }
        public byte RegSCFsusDESCENDMARK { get; set; }
        public byte RegSCRsusDESCENDMARK { get; set; }
        public bool RegTrailSetting { get; set; }
    }
}
