namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// スイッチの位置を表します
    /// </summary>
    public enum SwitchPosition
    {
        /// <summary>左</summary>
        Left,
        /// <summary>右</summary>
        Right
    }
}
