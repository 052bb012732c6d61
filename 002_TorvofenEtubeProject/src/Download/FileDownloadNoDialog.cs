/*
 * Downloads a queued list of files one at a time into temporary files, checks each against an
 * expected MD5, and moves each match to its save path. Callers add items with AddDownloadItem and
 * then call Start, which runs the whole queue on the calling thread and keeps a
 * network-availability handler attached while it runs. Each item keeps its own status, and
 * DownloadStatus folds these into one value in which errors outrank progress. A hash mismatch
 * drops that item and moves on to the next, while any other failure stops the remaining items. The
 * static constructor attaches one handler that stays on NetworkAvailabilityChanged for the life of
 * the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Download
{
    /// <summary>
    /// FileDownload
    /// </summary>
    public class FileDownloadNoDialog
    {
        /// <summary>
        /// Download type
        /// </summary>
        public enum DownLoadType : int
        {
                /// <summary>
                /// No download type
                /// </summary>
                None = 0,
                /// <summary>
                /// Boot Patch download
                /// </summary>
                BootPatch = 1,
                /// <summary>
                /// Wireless Chip Download.
                /// </summary>
                WirelessChip = 2
        }

        /// <summary>
        /// Per-item progress; Waiting is the first member and so the default value, which means a
        /// newly added item starts as Waiting.
        /// </summary>
        private enum Status
        {
                /// <summary>
                /// Waiting download.
                /// </summary>
                Waiting,

                /// <summary>
                /// Execute download.
                /// </summary>
                Executing,

                /// <summary>
                /// Copy succeeded.
                /// </summary>
                DownloadFinish,

                /// <summary>
                /// Can't connect to the Internet.
                /// </summary>
                NoInternetConnectionDetected,

                /// <summary>
                /// Connect fail.
                /// </summary>
                ConnectionError,

                /// <summary>
                /// Copy fail.
                /// </summary>
                DownloadError,

                /// <summary>
                /// Hash fail
                /// </summary>
                HashError
        }

        /// <summary>
        /// One queued download; TempPath is empty until DownloadTask starts this item.
        /// </summary>
        private class DownloadItemInfo
        {
            public string Uri { get; set; }
            public string SavePath { get; set; }
            public string TempPath { get; set; }
            public Status DownloadStatus { get; set; }
            public string Md5 { get; set; }

            public override string ToString()
            {
                return String.Format("#<DownloadItemInfo {0}, {1}>", DownloadStatus, Uri);
            }
        }

        /// <summary>
        /// Filled by AddDownloadItem and walked in insertion order by DownloadTask; items are never
        /// removed, so calling Start again processes every item again.
        /// </summary>
        private IList<DownloadItemInfo> downloadItems;

        /// <summary>
        /// Under Mono, removing the last NetworkAvailabilityChanged handler closes the runtime's netlink socket but leaves
        /// its handle and pending read alive: they later read from and close whatever socket or file takes that number.
        /// A handler added first and never removed keeps that socket open for the life of the program.
        /// </summary>
        static FileDownloadNoDialog()
        {
            NetworkChange.NetworkAvailabilityChanged += delegate { };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileDownloadNoDialog()
        {
            downloadItems = new List<DownloadItemInfo>();
        }

        /// <summary>
        /// Ranks failures before progress: connectivity errors, then hash, then download, then
        /// executing. For example {DownloadFinish, HashError} gives HashError, and {DownloadFinish,
        /// Waiting} gives Waiting because not every item finished; an empty list also gives
        /// Waiting.
        /// </summary>
        private Status DownloadStatus
        {
            get
            {
                if (downloadItems.Any() == false)
                {
                    return Status.Waiting;
                }

                var statuses = downloadItems.Select(item => item.DownloadStatus);
                if (statuses.Any((s) => s == Status.NoInternetConnectionDetected))
                {
                    return Status.NoInternetConnectionDetected;
                }
                if (statuses.Any((s) => s == Status.ConnectionError))
                {
                    return Status.ConnectionError;
                }
                if (statuses.Any((s) => s == Status.HashError))
                {
                    return Status.HashError;
                }
                if (statuses.Any((s) => s == Status.DownloadError))
                {
                    return Status.DownloadError;
                }
                if (statuses.Any((s) => s == Status.Executing))
                {
                    return Status.Executing;
                }
                if (statuses.All((s) => s == Status.DownloadFinish))
                {
                    return Status.DownloadFinish;
                }
                return Status.Waiting;
            }
        }

        /// <summary>
        /// Stays None until a caller sets CurrentType.
        /// </summary>
        DownLoadType currentType = DownLoadType.None;
        public FileDownloadNoDialog.DownLoadType CurrentType
        {
            set
            {
                currentType = value;
            }
        }

        /// <summary>
        /// Add a download item
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="savePath"></param>
        /// <param name="md5"></param>
        public void AddDownloadItem(string uri, string savePath, string md5)
        {
            // Nothing is checked here: duplicates are allowed, and a malformed URI only shows up
            // later as DownloadError when its turn comes.
            downloadItems.Add(new DownloadItemInfo() { Uri = uri, SavePath = savePath, Md5 = md5 });
        }

        /// <summary>
        /// Start DL
        /// </summary>
        public void Start()
        {
            // ネットワーク切断されたら中断
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            // DownloadTask blocks until every item is handled or the loop breaks; DownloadExit
            // then detaches the handler added above.
            DownloadTask();
            DownloadExit();
        }

        private void DownloadExit()
        {
            // A new delegate instance still removes the earlier one, because delegate equality
            // compares the target and the method.
            NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }

        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // Only reacts when connectivity is lost, and then detaches itself through
            // DownloadExit.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                DownloadExit();
            }
        }

        /// <summary>
        /// Download files.
        /// </summary>
        private void DownloadTask()
        {
            foreach (DownloadItemInfo itemInfo in downloadItems)
            {
                Log.ApplicationLog("Start downloading: " + itemInfo.Uri);
                itemInfo.DownloadStatus = Status.Executing;
                // GetTempFileName creates an empty file on disk, so TempPath exists even when the
                // download fails, which is why the error branch below deletes it.
                itemInfo.TempPath = Path.GetTempFileName();

                using (WebClient downloadClient = new WebClient())
                {
                    // To DownLoad.
                    try
                    {
                        Uri siteUri = new Uri(itemInfo.Uri);
                        // The proxy comes from the application settings and is applied to each new
                        // client before its request is made.
                        ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.SetProxyTo(downloadClient);
                        // Synchronous call that overwrites the empty temporary file with the
                        // response body.
                        downloadClient.DownloadFile(siteUri, itemInfo.TempPath);
                    }
                    catch (UriFormatException ex)
                    {
                        // URI関連のエラー
                        Log.ExceptionLog(ex);
                        itemInfo.DownloadStatus = Status.DownloadError;
                    }
                    catch (WebException ex)
                    {
                        // Web系の例外
                        Log.ExceptionLog(ex);
                        itemInfo.DownloadStatus = Status.DownloadError;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // すでにダウンロード中
                        Log.ExceptionLog(ex);
                        itemInfo.DownloadStatus = Status.DownloadError;
                    }
                }

                // Only items whose download threw skip this step; every other item goes on to the
                // hash check and the move.
                if (itemInfo.DownloadStatus != Status.DownloadError)
                {
                    itemInfo.DownloadStatus = downloadClient_DownloadFileCompleted(itemInfo);
                }

                if (itemInfo.DownloadStatus == Status.DownloadFinish)
                {
                    Log.ApplicationLog("Download finished: " + itemInfo.Uri);
                }
                else
                {
                    Log.ApplicationLog(String.Format("Download error: {0}, {1}", itemInfo.DownloadStatus, itemInfo.Uri));
                    // Reached for any failure, including a hash mismatch; after a successful move
                    // the file is no longer at TempPath.
                    if (File.Exists(itemInfo.TempPath))
                    {
                        try
                        {
                            File.Delete(itemInfo.TempPath);
                        }
                        catch (IOException ex)
                        {
                            Log.ExceptionLog(ex);
                        }
                    }
                    // A hash mismatch lets the loop continue, but any other failure, including a
                    // failed move, ends the loop and leaves the later items as Waiting.
                    if (itemInfo.DownloadStatus != Status.HashError)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Verify the downloaded file and move it to the save path.
        /// </summary>
        /// <param name="itemInfo"></param>
        private Status downloadClient_DownloadFileCompleted(DownloadItemInfo itemInfo)
        {
            // Starts as DownloadError, so if the move throws, this value is what gets returned.
            Status downloadFileCompletedStatus = Status.DownloadError;

            // This is an exact string comparison, so the expected Md5 must use the same case and
            // format that HashUtils.GetMd5FromFile produces.
            if (itemInfo.Md5 != HashUtils.GetMd5FromFile(itemInfo.TempPath))
            {
                // Md5が一致しない場合エラー
                downloadFileCompletedStatus = Status.HashError;
            }
            else
            {
                try
                {
                    // File.Move throws IOException when SavePath already exists, which leaves the
                    // temporary file in place for DownloadTask to delete.
                    File.Move(itemInfo.TempPath, itemInfo.SavePath);
                    downloadFileCompletedStatus = Status.DownloadFinish;
                }
                catch (IOException ex)
                {
                    Log.ExceptionLog(ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Log.ExceptionLog(ex);
                }
            }
            return downloadFileCompletedStatus;
        }
    }
}
