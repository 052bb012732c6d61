/*
 * Combines the download entries for the files of one firmware package into a single view. The name
 * and version come from the first entry, and the status is worked out from all of them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ファームウェアダウンロード用情報クラス
    /// </summary>
    public class FirmwareDownloadInfo
    {
        /// <summary>
        /// ファームウェア等ファイルダウンロード情報リスト
        /// </summary>
        public IEnumerable<FirmwareFileDownloadInfo> FileDownInfos = null;

        /// <summary>
        /// ベースファイル名
        /// </summary>
        public String BaseFileName
        {
            get
            {
                // An empty sequence gives null instead of reading an entry.
                if (FileDownInfos.Any())
                    return FileDownInfos.First().BaseFileName;
                else
                    return null;
            }
        }

        /// <summary>
        /// ファームウェアバージョン
        /// </summary>
        public FirmwareVersion Version
        {
            get
            {
                // Like BaseFileName, the version of the first entry stands for the whole package,
                // and an empty sequence gives null.
                if (FileDownInfos.Any())
                    return FileDownInfos.First().Version;
                else
                    return null;
            }
        }

        /// <summary>
        /// ダウンロード
        /// </summary>
        public FirmwareDownloadStatus Status
        {
            get
            {
                // Finished needs at least one file fetched this time and every other one already
                // present. For example, {Finish, AlreadyExists} gives Finish, {AlreadyExists,
                // AlreadyExists} gives Waiting, {Finish, Error} gives Error, and an empty sequence
                // gives Waiting.
                if (FileDownInfos.Any(x => x.Status == FirmwareDownloadStatus.DownloadFinish) &&
                    FileDownInfos.All(x => x.Status == FirmwareDownloadStatus.DownloadFinish
                    || x.Status == FirmwareDownloadStatus.FileAlreadyExists))
                    return FirmwareDownloadStatus.DownloadFinish;
                else if (FileDownInfos.Any(x => x.Status == FirmwareDownloadStatus.DownloadError))
                    return FirmwareDownloadStatus.DownloadError;
                else
                    return FirmwareDownloadStatus.Waiting;
            }
        }
    }
}
