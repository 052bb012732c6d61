/*
 * Locates, opens and prunes function-update agreement files in the application data directory,
 * whose names a regex splits into base, language and revision groups. Open first deletes older
 * revisions, then looks up the highest revision for the UI language. If that file is missing it
 * asks the main form for an update check, and it shows a warning when the file is still missing.
 * GetServerFileCheck applies the same name rules to a server item, and the downloader also calls
 * RemoveOldRevisionFiles once every file has arrived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi;
using ApplicationManualFile = Torvofen.EtubeCommons.ApplicationManualFile;

namespace Torvofen.EtubeProject.Service
{
	public static class FunctionAgreementService
	{
		private static string DirPath
		{
			get
			{
				return ApplicationDataDirectory.ApplicationDataDirPath;
			}
		}
		
		public static bool Open()
		{
			RemoveOldRevisionFiles();
			var latestFilePath = GetLatestFilePath();
			// Item2 is null when no matching file was found; a second lookup follows the update
			// check because that check may have added the file.
			if (latestFilePath.Item2 == null || ! File.Exists(latestFilePath.Item2))
			{
				var result = MainFormManager.MainForm.DoUpdateCheck(Download.UpdateCheckItems.Agreement);
				latestFilePath = GetLatestFilePath();

				if (latestFilePath.Item2 == null || ! File.Exists(latestFilePath.Item2))
				{
					MessageDialog.ShowWarning(TextTableManager.GetCommonText("DownLoadFailed"));
					return false;
				}
			}
			return ManualService.Open(latestFilePath.Item2);
		}

		/// <summary>
		/// Returns (revision, file name) only when the base contains the agreement name, the
		/// language equals langName ignoring case, and the revision parses as an integer; otherwise
		/// it returns null.
		/// </summary>
		public static Commons.EtubeTuple<int, string> GetServerFileCheck(DownloadItem downItem, string langName)
		{
			int rev = 0;
			
			string targetLang = null;
			var m = ApplicationManualFile.FunctionAgreementFileRegex.Match(downItem.FileName);
			if (m.Success)
			{
				if (! m.Groups["base"].Value.Contains("EPM-FunctionUpdateAgreement"))
				{
					return null;
				}

				if (m.Groups["lang"].Value.ToLowerInvariant() != langName.ToLowerInvariant())
				{
					return null;
				}
				
				if (int.TryParse(m.Groups["rev"].Value, out rev))
				{
					targetLang = langName;
				}
			}
			
			if (targetLang != null)
			{
				return Commons.EtubeTuple.Create(rev, downItem.FileName);
			}
			
			return null;
		}

		public static Commons.EtubeTuple<int, string> GetLatestFilePath()
		{
			return GetLatestFilePath(MainFormManager.MainFormLanguageName);
		}

		public static Commons.EtubeTuple<int, string> GetLatestFilePath(string langName)
		{
			var info = new DirectoryInfo(DirPath);
			var files = info.GetFiles(string.Format(ApplicationManualFile.FunctionAgreementFormatForSearch,
					"EPM-FunctionUpdateAgreement", langName),
				SearchOption.TopDirectoryOnly);
			
			// -1 marks no match, so with no files the result is (-1, null); the strict comparison
			// keeps the first file met among equal revisions.
			int bestRevision = -1;
			string bestFilePath = null;
			
			foreach (var file in files)
			{
				var m = ApplicationManualFile.FunctionAgreementFileRegex.Match(file.Name);
				if (m.Success)
				{
					var rev = 0;
					if (int.TryParse(m.Groups["rev"].Value, out rev))
					{
						if (bestRevision < rev)
						{
							bestRevision = rev;
							bestFilePath = file.FullName;
						}
					}
				}
			}
			
			return Commons.EtubeTuple.Create(bestRevision, bestFilePath);
		}

		public static void RemoveOldRevisionFiles()
		{
			var dic = new Dictionary<string, IList<Commons.EtubeTuple<int, string>>>();
			
			var info = new DirectoryInfo(DirPath);
			var files = info.GetFiles(string.Format(ApplicationManualFile.FunctionAgreementFormatForSearch,
					"EPM-FunctionUpdateAgreement", "*"),
				SearchOption.TopDirectoryOnly);
			
			foreach (var file in files)
			{
				var m = ApplicationManualFile.FunctionAgreementFileRegex.Match(file.Name);
				if (! m.Success)
				{
					continue;
				}
				
				var baseName = m.Groups["base"].Value;
				var revisionStr = m.Groups["rev"].Value;
				var langName = m.Groups["lang"].Value;

				// Files are grouped per base and language, so each language keeps its own latest
				// revision.
				var key = baseName + langName;
				
				var rev = 0;
				// An unparsable revision counts as 0 and so sorts below real revisions.
				int.TryParse(revisionStr, out rev);
				
				if (! dic.ContainsKey(key))
				{
					dic[key] = new List<Commons.EtubeTuple<int, string>>();
				}
				
				dic[key].Add(Commons.EtubeTuple.Create(rev, file.FullName));
			}
			
			foreach (var list in dic.Values)
			{
				// Sorting by revision descending and skipping one leaves every file except the
				// newest in its group. Example: revisions 5, 3 and 0 keep 5 and delete 3 and 0.
				var includedLatestRevisionFile = list
					.OrderByDescending(t => t.Item1)
					.Skip(1)
					.Select(t => t.Item2);

				foreach (var filePath in includedLatestRevisionFile)
				{
					try
					{
						File.Delete(filePath);
					}
					catch (Exception e)
					{
						Log.ExceptionLog(e);
					}
				}
			}
		}
	}
}
