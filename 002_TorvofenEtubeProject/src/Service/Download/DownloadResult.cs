using System;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ダウンロード結果を保持するクラスです。
    /// </summary>
    public class DownloadResult
    {
        /// <summary>
        /// ダウンロードの結果を取得または設定します。
        /// </summary>
        public DownloadStatus Status;

        /// <summary>
        /// ダウンロードの結果が <see cref="DownloadStatus.ReadError"/> の場合、
        /// エラーの原因となった例外オブジェクトを取得または設定します。
        /// </summary>
        public Exception Exception;

        /// <summary>
        /// DownloadResult クラスのインスタンスを初期化します。
        /// </summary>
        public DownloadResult()
        {
            // Status の初期値は Waiting
            Status = DownloadStatus.Waiting;
        }
    }
}
