namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// Warrantyの状態を表します。
    /// </summary>
    public enum WarrantyStatus : int
    {
        /// <summary>
        /// 初期値(未登録)
        /// </summary>
        Initial = 0,
        /// <summary>
        /// 検証中
        /// </summary>
        InProgress = 1,
        /// <summary>
        /// 検証完了
        /// </summary>
        Completed = 2,
        /// <summary>
        /// 交換完了
        /// </summary>
        Done = 3,
        /// <summary>
        /// 交換不可
        /// </summary>
        Reject = 4
    }
}
