using System.Xml.Serialization;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ダウンロードの状態を表す値が格納されています。
    /// </summary>
    public enum FirmwareDownloadStatus : int
    {
        /// <summary>
        /// ダウンロード開始待機中
        /// </summary>
        Waiting,
        /// <summary>
        /// ダウンロード中
        /// </summary>
        Executing,
        /// <summary>
        /// ダウンロード完了
        /// </summary>
        DownloadFinish,
        /// <summary>
        /// ファイル存在有りでダウンロード中止
        /// </summary>
        FileAlreadyExists,
        /// <summary>
        /// ファイル無しでダウンロード中止
        /// </summary>
        NoDownloadFile,
        /// <summary>
        /// ダウンロードキャンセル
        /// </summary>
        Cancel,
        /// <summary>
        /// インターネット接続失敗
        /// </summary>
        NoInternetConnectionDetected,
        /// <summary>
        /// 接続エラー
        /// </summary>
        ConnectionError,
        /// <summary>
        /// dat/list.xmlファイル読込エラー
        /// </summary>
        UpdateListReadError,
        /// <summary>
        /// ダウンロードエラー
        /// </summary>
        DownloadError,
        /// <summary>
        /// ハッシュ取得エラー
        /// </summary>
        HashError
    }
}
