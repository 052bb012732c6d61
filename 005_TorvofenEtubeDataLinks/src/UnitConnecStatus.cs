namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 接続シーケンス状態
    /// </summary>
    public enum UnitConnecStatus
    {
        /// <summary>未接続</summary>
        NotConnecting = 0,
        /// <summary>接続リクエスト中</summary>
        Requesting = 1,
        /// <summary>接続中</summary>
        Connecting = 2,
        /// <summary>接続キャンセル</summary>
        Cancel = 3,
    }
}
