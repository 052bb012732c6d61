namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 通信データ回収機能の状態。動作中は、ユニットコマンドのタイムアウトと再送回数をこの値で上書きする。
    /// </summary>
    public static class UnitDataCollector
    {
        /// <summary>
        /// 通信データ回収機能が動作中かどうか
        /// </summary>
        public static bool Collecting { get; set; }

        /// <summary>
        /// 動作中のユニットコマンドのタイムアウト[ms]
        /// </summary>
        public static int Timeout { get; set; }

        /// <summary>
        /// 動作中のユニットコマンドの最大再送回数
        /// </summary>
        public static int RetryCount { get; set; }
    }
}
