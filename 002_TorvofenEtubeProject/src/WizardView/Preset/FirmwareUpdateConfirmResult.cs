using System;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// ファームウェア更新確認画面での選択結果の通知
    /// </summary>
    public class FirmwareUpdateConfirmResult : EventArgs
    {
        /// <summary>
        /// 選択結果
        /// </summary>
        public FirmwareUpdateConfirmStatus Status { get; set; }
    }
}
