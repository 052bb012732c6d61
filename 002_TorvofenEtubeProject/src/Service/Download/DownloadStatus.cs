namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ダウンロードの状態を表す値が格納されています。
    /// </summary>
    public enum DownloadStatus : int
    {
        /// <summary>
        /// ダウンロード開始待機中
        /// </summary>
        Waiting,
        /// <summary>
        /// ダウンロード中
        /// </summary>
        Downloading,
        /// <summary>
        /// ダウンロード完了
        /// </summary>
        Finished,
        /// <summary>
        /// ダウンロードキャンセル
        /// </summary>
        Canceled,
        /// <summary>
        /// インターネット接続失敗
        /// </summary>
        NoInternetConnectionDetected,
        /// <summary>
        /// 接続エラー
        /// </summary>
        ConnectionError,
        /// <summary>
        /// Web側エラー
        /// </summary>
        WebServerError,
        /// <summary>
        /// ファイル取得エラー
        /// </summary>
        ReadError,
        /// <summary>
        /// 未知なエラー
        /// </summary>
        UnknownError
    }

}
