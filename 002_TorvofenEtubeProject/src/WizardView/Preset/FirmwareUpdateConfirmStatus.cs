namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// Values are explicit, so reordering the members keeps Yes at 0, No at 1 and Cancel at 2.
    /// </summary>
    public enum FirmwareUpdateConfirmStatus : int
    { 
        /// <summary>
        /// FW-Update確認画面でYesを選択した時
        /// </summary>
        Yes = 0,
        /// <summary>
        /// FW-Update確認画面でNoを選択した時
        /// </summary>
        No = 1,
        /// <summary>
        /// FW-Update確認画面でCancelを選択した時
        /// </summary>
        Cancel = 2,
    }

}
