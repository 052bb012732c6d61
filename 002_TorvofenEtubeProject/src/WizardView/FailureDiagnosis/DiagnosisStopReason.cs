
namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    #region 診断パターンの中断理由を表す列挙型
    /// <summary>
    /// 診断パターンの中断理由を表す列挙型
    /// </summary>
    public enum DiagnosisStopReason
    {
        /// <summary>
        /// 「戻る」選択
        /// </summary>
        Back,

        /// <summary>
        /// 「キャンセル」選択
        /// </summary>
        Cancel,

        /// <summary>
        /// 「該当なし」選択
        /// </summary>
        Skip,

        /// <summary>
        /// その他の理由
        /// </summary>
        Other
    }
    #endregion
}
