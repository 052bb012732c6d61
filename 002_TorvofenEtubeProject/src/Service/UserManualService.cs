using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Service
{
    /// <summary>
    /// ユニットの取扱説明書（ユーザーマニュアル）が提供するサービス。
    /// ファイルは説明書の置き場所に "UM-コード_リビジョン_言語.pdf"（例: UM-7EA0B_3_en.pdf）で置かれる。
    /// </summary>
    public static class UserManualService
    {
        /// <summary>
        /// ユーザーマニュアルのファイル名（base: コード, rev, lang）
        /// </summary>
        public static readonly Regex FileNameRegex = new Regex(@"\AUM-(?<base>[0-9A-Z]+)_(?<rev>[0-9]+)_(?<lang>[A-Za-z]{2}(?:-[A-Za-z]+)?)\.pdf\z", RegexOptions.IgnoreCase);

        /// <summary>
        /// ユーザーマニュアルの検索パターン。{0}: コード、{1}: 言語
        /// </summary>
        private const string FileNameFormatForSearch = "UM-{0}_*_{1}.pdf";

        /// <summary>
        /// 指定されたコードのユーザーマニュアルのうち、表示言語で最新リビジョンのもののパスを返します。
        /// </summary>
        /// <param name="code">説明書のコード</param>
        /// <returns>ファイルのパス。無いときは null</returns>
        public static string GetManualFilePath(string code)
        {
            var searchDir = new DirectoryInfo(ApplicationManualFile.ManualDirPath);
            return searchDir.GetFiles(string.Format(FileNameFormatForSearch, code, MainFormManager.MainFormLanguageName), SearchOption.TopDirectoryOnly)
                .Select(f => EtubeTuple.Create(FileNameRegex.Match(f.Name), f.FullName))
                .Where(t => t.Item1.Success)
                .OrderByDescending(t => int.Parse(t.Item1.Groups["rev"].Value))
                .Select(t => t.Item2)
                .FirstOrDefault();
        }

        /// <summary>
        /// コードと言語ごとに最新リビジョンだけを残し、古いユーザーマニュアルを削除します。
        /// </summary>
        public static void RemoveOldRevisionFiles()
        {
            var searchDir = new DirectoryInfo(ApplicationManualFile.ManualDirPath);
            var groups = searchDir.GetFiles(string.Format(FileNameFormatForSearch, "*", "*"), SearchOption.TopDirectoryOnly)
                .Select(f => EtubeTuple.Create(FileNameRegex.Match(f.Name), f.FullName))
                .Where(t => t.Item1.Success)
                .GroupBy(t => t.Item1.Groups["base"].Value + t.Item1.Groups["lang"].Value);

            foreach (var group in groups)
            {
                foreach (var removeFilePath in group.OrderByDescending(t => int.Parse(t.Item1.Groups["rev"].Value)).Skip(1).Select(t => t.Item2))
                {
                    try
                    {
                        File.Delete(removeFilePath);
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
