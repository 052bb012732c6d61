namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// ファームウェア修復状態を表す列挙です
    /// </summary>
    public enum FirmwareRestorationStatus
    {
        /// <summary>(-, 待機中)</summary>
        Waiting,
        /// <summary>(○, 完了)</summary>
        Finish,
        /// <summary>(×, 失敗)</summary>
        Fail,
        /// <summary>(-, 修復不要)</summary>
        NotBroken,
    }
}
