namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 設定コマンドの応答の結果（DUUnitDataLink）
    /// </summary>
    public enum CommonConfirmResult : byte
    {
        /// <summary>成功</summary>
        SUCCESS = 0x00,
    }
}
