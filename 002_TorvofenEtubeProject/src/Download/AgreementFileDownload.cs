/*
 * Downloads a set of agreement files one at a time, each into a temporary file, checks its MD5
 * against the expected value and moves it to its save path in the manual directory. Start turns
 * the FileDownInfos entries into download items and then runs DownloadTask, which walks the items
 * in order, records a Status per item and stops early on most failures. The combined status of all
 * items decides whether FunctionAgreementService removes older revision files afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Service.Download;
using ApplicationManualFile = Torvofen.EtubeCommons.ApplicationManualFile;

namespace Torvofen.EtubeProject.Download
{
	public class AgreementFileDownload
	{
		/// <summary>
		/// Source entries for Start; they must be set through FileDownInfos before Start runs,
		/// because Start enumerates them without a null check.
		/// </summary>
		private IEnumerable< AgreementFileDownloadInfo> fileDownInfos;

		// 下载文件的信息
		private IList<DownloadItemInfo> downloadItems;

		private enum Status
		{
			Waiting,
			Executing,
			DownloadFinish,
			NoInternetConnectionDetected,
			ConnectionError,
			DownloadError,
			HashError
		}


		private class DownloadItemInfo
		{
			public string Uri { get; set; }
			public string SavePath { get; set; }
			public string TempPath { get; set; }
			public Status DownloadStatus { get; set; }
			public string Md5 { get; set; }

			public override string ToString()
			{
				return
					string.Format("#<DownloadItemInfo {0}, {1}>",
					              DownloadStatus,
					              Uri);
			}
		}

		public IEnumerable<AgreementFileDownloadInfo> FileDownInfos
		{
			set { fileDownInfos = value; }
		}


		public AgreementFileDownload()
		{
			downloadItems = new List<DownloadItemInfo>();
		}

		/// <summary>
		/// Combines item states by priority: network, connection, hash and download errors, then
		/// Executing. The result is DownloadFinish only when every item finished, and Waiting
		/// otherwise or when there are no items. Example: items {DownloadFinish, HashError} give
		/// HashError, so old revision files are kept.
		/// </summary>
		private Status DownloadStatus
		{
			get
			{
				if (!downloadItems.Any())
				{
					return Status.Waiting;
				}

				IEnumerable<Status> result = downloadItems.Select(item => item.DownloadStatus);

				if (result.Any(s => s == Status.NoInternetConnectionDetected))
				{
					return Status.NoInternetConnectionDetected;
				}
				else if (result.Any(s => s == Status.ConnectionError))
				{
					return Status.ConnectionError;
				}
				else if (result.Any(s => s == Status.HashError))
				{
					return Status.HashError;
				}
				else if (result.Any(s => s == Status.DownloadError))
				{
					return Status.DownloadError;
				}
				else if (result.Any(s => s == Status.Executing))
				{
					return Status.Executing;
				}
				else if (result.All(s => s == Status.DownloadFinish))
				{
					return Status.DownloadFinish;
				}
				else return Status.Waiting;
			}
		}

		/// <summary>
		/// Items accumulate, and nothing here clears the list, so each Start appends to what
		/// earlier calls added.
		/// </summary>
		public void AddDownloadItem(string uri, string savePath, string md5)
		{
			downloadItems.Add(new DownloadItemInfo ()
			                  	{
			                  		Uri = uri,
			                  		SavePath = savePath,
			                  		Md5 = md5
			                  	}
				);
		}

		public void Start()
		{
			string savePath;
			foreach (AgreementFileDownloadInfo info in fileDownInfos)
			{
				savePath = Path.Combine(ApplicationManualFile.ManualDirPath, info.FileName);
				AddDownloadItem(info.DownloadUrl, savePath, info.Md5);
			}
			DownloadTask();

			DownloadExit();
		}

		private void DownloadExit()
		{
		}

		private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
		{
			if (! NetworkInterface.GetIsNetworkAvailable())
			{
			}
		}

		private void DownloadTask()
		{
			foreach (var itemInfo in downloadItems)
			{
				Log.ApplicationLog("Start downloading: " + itemInfo.Uri);
				itemInfo.DownloadStatus = Status.Executing;

				// GetTempFileName creates an empty file under a unique name, which DownloadFile
				// then overwrites.
				itemInfo.TempPath = Path.GetTempFileName();

				using (var downloadClient = new WebClient())
				{
					try
					{
						var uri = new Uri(itemInfo.Uri);
						ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.SetProxyTo(downloadClient);
						
						downloadClient.DownloadFile(uri, itemInfo.TempPath);
					}
					catch (UriFormatException e)
					{
						Log.ExceptionLog(e);
						// Download exceptions are logged and rethrown, so they leave DownloadTask
						// at once; the item stays Executing and no later item is attempted.
						throw;
					}
					catch (WebException e)
					{
						Log.ExceptionLog(e);
						throw;
					}
					catch (InvalidOperationException e)
					{
						Log.ExceptionLog(e);
						throw;
					}
				}

				// The MD5 check and the move run synchronously, right after DownloadFile returns.
				itemInfo.DownloadStatus = downloadClient_DownloadFileCompleted(itemInfo);

				if (itemInfo.DownloadStatus == Status.DownloadFinish)
				{
					Log.ApplicationLog("Download finished: " + itemInfo.Uri);
				}
				else
				{
					Log.ApplicationLog(String.Format("Download error: {0}, {1}", itemInfo.DownloadStatus, itemInfo.Uri));
					
					if (File.Exists(itemInfo.TempPath))
					{
						try
						{
							File.Delete(itemInfo.TempPath);
						}
						catch (IOException e)
						{
							Log.ExceptionLog(e);
						}
					}

					// A hash mismatch lets the loop go on to the next item; any other failure,
					// such as a failed move, stops it.
					if (itemInfo.DownloadStatus != Status.HashError)
					{
						break;
					}
				}
			}

			// Cleanup runs only when every item reached DownloadFinish.
			if (DownloadStatus == Status.DownloadFinish)
			{
				Service.FunctionAgreementService.RemoveOldRevisionFiles();
			}
		}

		/// <summary>
		/// Returns HashError when the file's MD5 differs from the expected string (ordinal
		/// comparison, so case must match), DownloadFinish after a successful move, and
		/// DownloadError when the move throws, for example the IOException File.Move raises if
		/// SavePath already exists.
		/// </summary>
		private Status downloadClient_DownloadFileCompleted(DownloadItemInfo itemInfo)
		{
			Status result = Status.DownloadError;

			if (itemInfo.Md5 != HashUtils.GetMd5FromFile(itemInfo.TempPath))
			{
				result = Status.HashError;
			}
			else
			{
				try
				{
					File.Move(itemInfo.TempPath, itemInfo.SavePath);
					result = Status.DownloadFinish;
				}
				catch (IOException e)
				{
					Log.ExceptionLog(e);
				}
				catch (UnauthorizedAccessException e)
				{
					Log.ExceptionLog(e);
				}
			}


			return result;
		}
	}
}
