namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// The only member, which is 0 and therefore also the default value.
    /// </summary>
    public enum NotReadingReason
    {
        /// <summary>
        /// バッテリー未接続
        /// </summary>
        BatteryNotConnected
    }
}
