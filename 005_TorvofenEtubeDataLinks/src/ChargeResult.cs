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

        /// <summary>
        /// 一致するユニットが接続されていない
        /// </summary>
        NO_MATCHING_UNIT_CONNECTED = 5,

        /// <summary>
        /// PC接続モードで一致するユニットが接続されていない
        /// </summary>
        NO_MATCHING_UNIT_CONNECTED_IN_PC_CONNECT = 6,

        /// <summary>
        /// 上の結果の別名
        /// </summary>
        ConnectionCheck = None,
        EMpceError = Pce1ChargeCancel,
        EMDifferenceBattery = Error,
    }
}
