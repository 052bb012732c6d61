namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// Waiting is 0, the default; the others follow in declaration order, ending with Skip at 3.
    /// </summary>
    public enum DiagnosisStatus
    {
        /// <summary>
        /// 開始待ち
        /// </summary>
        Waiting,
        /// <summary>
        /// 判定中
        /// </summary>
        Normal,
        /// <summary>
        /// 終了
        /// </summary>
        Error,
        /// <summary>
        /// スキップ中
        /// </summary>
        Skip
    }
}
