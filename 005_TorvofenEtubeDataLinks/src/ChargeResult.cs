namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 充電結果
    /// </summary>
    public enum ChargeResult
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// 正常終了
        /// </summary>
        OK = 1,

        /// <summary>
        /// 異常終了
        /// </summary>
        Error = 2,

        /// <summary>
        /// PCE-1が止めた場合
        /// </summary>
        Pce1ChargeCancel = 3,
        /// <summary>
        /// 外部電池の残容量がたりないため
        /// </summary>
        ExistsExternalLowBattery = 4,
    }
}
