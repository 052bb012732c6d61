namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 応答パラメータの長さと位置（DUUnitDataLink）
    /// </summary>
    public enum ReplyParamLength
    {
        /// <summary>1バイトの応答</summary>
        ONE_BYTE_REPLY = 1,
        /// <summary>設定コマンドの応答の結果の位置（送った番号の次）</summary>
        SET_COMMAND_RESULT = 1,
        /// <summary>設定コマンドの応答の長さ（送った番号と結果）</summary>
        SET_COMMAND_LOST_NUMBER_REPLY = 2,
    }
}
