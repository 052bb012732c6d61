/*
 * Finds, prunes and lists language variants of manual files in the manual directory named by
 * ApplicationManualFile. FileNameRegex splits each file name into base, version, revision and
 * language groups. The newest revision wins both when a file is looked up and when older copies
 * are deleted. GetAlternateLanguage decides which language is searched or downloaded: for base
 * name HM-EO an unsupported language becomes en, and other base names keep the requested one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Service
{
    /// <summary>
    /// 電子取扱説明書が提供するサービス
    /// </summary>
    public static class ApplicationManualService
    {
        /// <summary>
        /// 電子取扱説明書のリビジョン
        /// </summary>
        public static string ManualVersion
        {
            get
            {
                return "3.3.2";
            }
        }

        /// <summary>
        /// 指定された言語の電子取扱説明書 ガイド説明書（Web サイト上の HTML ファイル）に使用する URL（ へルプ画面で使用するＵＲＬ）を返します。
        /// </summary>
        /// <param name="lang">言語名。</param>
        /// <returns>指定された言語の電子取扱説明書 ガイド説明書に使用する URL</returns>
        public static string GetApplicationManualGuideHelpUrl(string lang)
        {
            // The language code is inserted as given, without escaping. Only the trailing fragment
            // differs from the list variant below.
            return string.Format("http://manual.example/guide/?lang={0}#guide_help", lang);
        }

        /// <summary>
        /// 指定された言語の電子取扱説明書 ガイド説明書（Web サイト上の HTML ファイル）に使用する URL（ 使用説明書一覧画面で使用するＵＲＬ）を返します。
        /// </summary>
        /// <param name="lang">言語名。</param>
        /// <returns>指定された言語の電子取扱説明書 ガイド説明書に使用する URL</returns>
        public static string GetApplicationManualGuideListUrl(string lang)
        {
            return string.Format("http://manual.example/guide/?lang={0}#guide_list", lang);
        }

        /// <summary>
        /// 最新リビジョンの電子取扱説明書が配置されたパスを返します。
        /// </summary>
        /// <param name="baseFileName">電子取扱説明書の基本名称。</param>
        /// <param name="version">電子取扱説明書の対象バージョン。</param>
        /// <param name="lang">言語名。</param>
        /// <returns>最新リビジョンの電子取扱説明書のパス。</returns>
        /// <remarks>指定された対象言語の Word ファイルが存在しなかった場合は、別言語のファイルにフォールバックする。</remarks>
        public static string GetLatestManualFilePath(string baseFileName, string version, string lang)
        {
            // GetFiles in the private overload throws DirectoryNotFoundException if this directory
            // does not exist.
            DirectoryInfo searchDir = new DirectoryInfo(ApplicationManualFile.ManualDirPath);
            return GetLatestManualFilePath(searchDir, baseFileName, version, lang);
        }

        /// <summary>
        /// 不要な電子取扱説明書のリビジョンファイルを削除します。
        /// </summary>
        public static void RemoveOldRevisionFiles()
        {
            // Groups each manual file by base name, version and language. Each entry pairs the
            // parsed revision with the file's full path.
            Dictionary<string, IList<EtubeTuple<int, string>>> revisionToManualFilePath = new Dictionary<string, IList<EtubeTuple<int, string>>>();

            DirectoryInfo searchDir = new DirectoryInfo(ApplicationManualFile.ManualDirPath);
            foreach (FileInfo fileInfo in searchDir.GetFiles(string.Format(ApplicationManualFile.FileNameFormatForSearch, "*", "*", "*"), SearchOption.TopDirectoryOnly))
            {
                Match m = ApplicationManualFile.FileNameRegex.Match(fileInfo.Name);
                if (!m.Success) continue;

                string baseName = m.Groups["base"].Value;
                string version = m.Groups["ver"].Value;
                string revision = m.Groups["rev"].Value;
                string language = m.Groups["lang"].Value;

                string key = baseName + version + language;
                int rev;

                // A revision that does not parse leaves rev at 0, so that file is still grouped
                // and ranks lowest.
                int.TryParse(revision, out rev);
                if (!revisionToManualFilePath.ContainsKey(key)) { revisionToManualFilePath[key] = new List<EtubeTuple<int, string>>(); }
                revisionToManualFilePath[key].Add(EtubeTuple.Create(rev, fileInfo.FullName));
            }

            foreach (IList<EtubeTuple<int, string>> t in revisionToManualFilePath.Values)
            {
                // Keeps only the highest revision of each group: for revisions 1, 3 and 2, the
                // file with 3 stays and 1 and 2 are deleted. OrderByDescending is stable, so among
                // equal revisions the first file listed survives.
                var removeFilePaths = t.OrderByDescending(t2 => t2.Item1).Skip(1).Select(t2 => t2.Item2);
                foreach (var removeFilePath in removeFilePaths)
                {
                    try
                    {
                        File.Delete(removeFilePath);
                    }
                    catch (Exception e)
                    {
                        // A file that cannot be deleted is logged and skipped, so the rest of the
                        // cleanup still runs.
                        Log.ExceptionLog(e);
                    }
                }
            }
        }
        /// <summary>
        /// 電子説明書のダウンロードが必要な言語一覧を返します。
        /// </summary>
        /// <param name="lang">言語名。</param>
        /// <returns>電子説明書のダウンロードが必要な言語一覧。</returns>
        public static IEnumerable<string> GetNeedLanguages(string lang)
        {
            // The HashSet drops duplicates. With HM-EO in BaseFileNames, lang en yields just en,
            // while lang ja yields ja and en.
            var langs = new HashSet<string>();
            langs.Add(lang);

            foreach(var basename in ApplicationManualFile.BaseFileNames)
            {
                var alternateLanguage = GetAlternateLanguage(basename, lang);
                if(alternateLanguage != null)
                {
                    langs.Add(alternateLanguage);
                }
            }

            return langs.ToArray();
        }

        /// <summary>
        /// 対象検索フォルダ、基本名称、バージョン・リビジョン状態、言語名を指定して、指定されたその条件を満たす最新リビジョンの電子取扱説明書が配置されたパスを返します。
        /// </summary>
        /// <param name="searchDir">対象検索フォルダ。</param>
        /// <param name="baseFileName">電子取扱説明書の基本名称。</param>
        /// <param name="version">電子取扱説明書の対象バージョン。</param>
        /// <param name="lang">言語名。</param>
        /// <returns>最新リビジョンの電子取扱説明書のパス。</returns>
        /// <remarks>指定された対象言語の Word ファイルが存在しなかった場合は、別言語のファイルにフォールバックする。</remarks>
        private static string GetLatestManualFilePath(DirectoryInfo searchDir, string baseFileName, string version, string lang)
        {
            // For HM-EO the alternate language replaces lang in the search pattern. For other base
            // names it is null and lang is used directly.
            string alternateLanguage = GetAlternateLanguage(baseFileName, lang);

            // Starting below zero lets a revision 0 file be chosen. The strict comparison keeps
            // the first file found when two share the highest revision.
            int maxRev = -1;
            string result = null;

            foreach (FileInfo fileInfo in searchDir.GetFiles(string.Format(ApplicationManualFile.FileNameFormatForSearch, baseFileName, version, alternateLanguage ?? lang), SearchOption.TopDirectoryOnly))
            {
                Match m = ApplicationManualFile.FileNameRegex.Match(fileInfo.Name);
                if(!m.Success) continue;

                int rev = 0;
                // Unlike RemoveOldRevisionFiles, a file whose revision does not parse is ignored
                // here rather than counted as 0.
                if(int.TryParse(m.Groups["rev"].Value, out rev))
                {
                    if(maxRev < rev)
                    {
                        maxRev = rev;
                        result = fileInfo.FullName;
                    }
                }
            }

            // Null when no file matches both the search pattern and the regex with a numeric
            // revision.
            return result;
        }

        /// <summary>
        /// 代替する言語名を取得する
        /// </summary>
        /// <param name="baseName"></param>
        /// <param name="lang"></param>
        /// <returns>代替する言語名。</returns>
        private static String GetAlternateLanguage(string baseName, string lang)
        {
            // Only HM-EO has a fallback. The inner switch passes the listed languages through and
            // maps every other code, such as ja, to en.
            switch (baseName)
            {
              case "HM-EO":
                // 仕向先で切り分けてる資料の場合はOcea用意の共通仕向資料のフォールバック先に含まれている言語は全部許容する
                switch (lang)
                {
                  case "en":
                  case "de":
                  case "nl":
                  case "fr":
                  case "it":
                  case "es":
                  case "zh":
                    return lang;
                  default:
                    return "en";
                }
            }

            // Null tells callers that no substitution applies and the requested language stands.
            return null;
        }
    }
}
