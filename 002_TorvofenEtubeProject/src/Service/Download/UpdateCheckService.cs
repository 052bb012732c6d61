using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeProject.Download;
using Torvofen.EtubeProject.Models.WebApi;
using RequestParams = Torvofen.EtubeData.Constants.Download.UpdateCheck.RequestParams;
using ResponseXml = Torvofen.EtubeData.Constants.Download.UpdateCheck.ResponseXml;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// 更新確認ページの一覧とインストール済みのものを比べ、新しいものをダウンロードする機能を提供します。
    /// </summary>
    public class UpdateCheckService: DownloadServiceBase
    {
        /// <summary>
        /// 更新を確認し、指定された対象のうち新しいものをダウンロードします。
        /// アプリケーションはダウンロードせず、新しいものがあれば結果の ApplicationItem に返します。
        /// </summary>
        /// <param name="items">対象</param>
        /// <returns>更新確認の結果</returns>
        public static UpdateCheckResult Check(UpdateCheckItems items)
        {
            var result = new UpdateCheckResult();

            // 更新確認ページを取得
            var page = HttpTextDownloadService.Download(GetUpdateCheckUrl());
            if (page.Status != DownloadStatus.Finished) {
                result.Status = page.Status;
                result.Exception = page.Exception;
                return result;
            }

            IList<DownloadItem> downloadItems;
            try {
                downloadItems = ReadDownloadItems(page.ResponseText);
            }
            catch (XmlException ex) {
                Log.ExceptionLog(ex);
                result.Status = DownloadStatus.ReadError;
                result.Exception = ex;
                return result;
            }
            page.ResponseHeaders.TryGetValue(
                Constants.Download.UpdateCheck.ResponseHeader.ApplicationUpdateUrl, out result.ApplicationUpdateUrl);

            if (items.Contains(UpdateCheckItems.Application)) {
                var applicationVersion = new Version(ApplicationCommons.ApplicationVersion);
                result.ApplicationItem = downloadItems.FirstOrDefault(
                    x => x.Type == ResponseXml.Types.Software && new Version(x.Version) > applicationVersion);
            }

            // 対象ごとにダウンロード（失敗しても残りの対象は続ける）
            var succeeded = true;
            if (items.Contains(UpdateCheckItems.Firmware))
                succeeded &= DownloadFirmware(downloadItems, result);
            if (items.Contains(UpdateCheckItems.Threshold))
                succeeded &= DownloadThreshold(downloadItems, result);
            if (items.Contains(UpdateCheckItems.Agreement))
                succeeded &= DownloadAgreement(downloadItems, result);
            if (items.Contains(UpdateCheckItems.Manual))
                succeeded &= DownloadManuals(downloadItems, result);

            result.Status = succeeded ? DownloadStatus.Finished : DownloadStatus.ReadError;
            return result;
        }

        /// <summary>
        /// 新しいアプリケーションのインストーラーをダウンロードします。
        /// </summary>
        /// <param name="check">ApplicationItem のある更新確認の結果</param>
        /// <returns>インストーラーのパス。ダウンロードできなかったときは null</returns>
        public static String DownloadApplication(UpdateCheckResult check)
        {
            var item = check.ApplicationItem;
            var savePath = Path.Combine(Path.GetTempPath(), item.FileName);
            // 前回のものが残っていると保存できないので消しておく
            File.Delete(savePath);

            var download = new FileDownloadNoDialog();
            download.AddDownloadItem(check.ApplicationUpdateUrl ?? item.DownloadUrl, savePath, item.Md5);
            download.Start();
            return File.Exists(savePath) ? savePath : null;
        }

        /// <summary>
        /// 更新確認ページの URL を返します。
        /// </summary>
        private static String GetUpdateCheckUrl()
        {
            return String.Format("{0}?{1}={2}&{3}={4}&{5}={6}&{7}={8}",
                Constants.Download.UpdateCheck.Url,
                RequestParams.Keys.ProductId, RequestParams.Values.ProductId,
                RequestParams.Keys.Version, ApplicationCommons.ApplicationVersion,
                RequestParams.Keys.Locale, RequestParams.Values.Locale,
                RequestParams.Keys.Os, RequestParams.Values.Os);
        }

        /// <summary>
        /// 更新確認ページの XML から項目（TorvofenExecutable）を読み込みます。
        /// </summary>
        private static IList<DownloadItem> ReadDownloadItems(String xml)
        {
            return XDocument.Parse(xml).Descendants(ResponseXml.TagNames.Item)
                .Select(e => new DownloadItem {
                    ItemName = (String)e.Element(ResponseXml.TagNames.ItemName),
                    Type = (String)e.Element(ResponseXml.TagNames.Type),
                    Version = (String)e.Element(ResponseXml.TagNames.Version),
                    DownloadUrl = (String)e.Element(ResponseXml.TagNames.DownloadUrl),
                    FileName = (String)e.Element(ResponseXml.TagNames.Filename),
                    Md5 = (String)e.Element(ResponseXml.TagNames.Md5),
                })
                .ToList();
        }

        /// <summary>
        /// ファームウェアカタログのものより新しいファームウェアをダウンロードし、カタログを読み直します。
        /// </summary>
        private static bool DownloadFirmware(IEnumerable<DownloadItem> downloadItems, UpdateCheckResult result)
        {
            var firmware = new FirmwareDownloadInfo();
            firmware.FileDownInfos = downloadItems
                .Where(x => x.Type == ResponseXml.Types.Firmware
                    && !ResponseXml.SpecialComponentType.ManualRegex.IsMatch(x.ItemName)
                    && (Constants.Firmware.FileNameRegex.IsMatch(x.FileName)
                        || Constants.Firmware.DfuFileNameRegex.IsMatch(x.FileName)
                        || Constants.Firmware.Bootbatch.IsMatch(x.FileName)))
                .Select(x => new FirmwareFileDownloadInfo {
                    FileName = x.FileName,
                    Version = FirmwareVersion.From(x.Version),
                    DownloadUrl = x.DownloadUrl,
                    Md5 = x.Md5,
                })
                .ToList();

            var download = new FileDownloadNoDialog();
            foreach (var info in firmware.FileDownInfos) {
                // 同じか新しいバージョンを持っていればダウンロードしない
                if (File.Exists(info.SavePath)
                    || FirmwareFileManager.GetAllFileSet(info.BaseFileName, null, info.GenerationNumber)
                        .Any(x => x.Version.ToInteger() >= info.Version.ToInteger())) {
                    info.Status = FirmwareDownloadStatus.FileAlreadyExists;
                } else {
                    download.AddDownloadItem(info.DownloadUrl, info.SavePath, info.Md5);
                }
            }

            var targets = firmware.FileDownInfos.Where(x => x.Status == FirmwareDownloadStatus.Waiting).ToList();
            if (targets.Any()) {
                download.Start();
                // MD5 が合わないものや取得できなかったものは保存されない
                foreach (var info in targets) {
                    info.Status = File.Exists(info.SavePath)
                        ? FirmwareDownloadStatus.DownloadFinish : FirmwareDownloadStatus.DownloadError;
                }
            }

            if (targets.Any(x => x.Status == FirmwareDownloadStatus.DownloadFinish)) {
                FirmwareFileManager.Reload();
                result.UpdatedItems |= UpdateCheckItems.Firmware;
            }
            return firmware.Status != FirmwareDownloadStatus.DownloadError;
        }

        /// <summary>
        /// 機能閾値ファイルが保存済みのものと違えばダウンロードして保存します。
        /// </summary>
        private static bool DownloadThreshold(IEnumerable<DownloadItem> downloadItems, UpdateCheckResult result)
        {
            var item = downloadItems.FirstOrDefault(x => x.FileName == Path.GetFileName(FirmwareThreshold.FilePath));
            if (item == null
                || (File.Exists(FirmwareThreshold.FilePath) && HashUtils.GetMd5FromFile(FirmwareThreshold.FilePath) == item.Md5)) {
                return true;
            }

            // 読めるものだけを保存済みのものと置き換えるので、一時フォルダーにダウンロードする
            var savePath = Path.Combine(Path.GetTempPath(), item.FileName);
            File.Delete(savePath);
            var download = new FileDownloadNoDialog();
            download.AddDownloadItem(item.DownloadUrl, savePath, item.Md5);
            download.Start();

            // MD5 が合わないものや取得できなかったものは保存されない
            var succeeded = File.Exists(savePath) && FirmwareThreshold.Read(savePath) != null;
            if (succeeded) {
                File.Copy(savePath, FirmwareThreshold.FilePath, true);
                result.UpdatedItems |= UpdateCheckItems.Threshold;
            }
            File.Delete(savePath);
            return succeeded;
        }

        /// <summary>
        /// 表示言語の機能アップデート同意書が手元のものより新しいリビジョンならダウンロードします。
        /// </summary>
        private static bool DownloadAgreement(IEnumerable<DownloadItem> downloadItems, UpdateCheckResult result)
        {
            var langName = MainFormManager.MainFormLanguageName;
            var latestRevision = FunctionAgreementService.GetLatestFilePath(langName).Item1;

            var agreement = new AgreementDownloadInfo();
            agreement.FileDownInfos = downloadItems
                .Select(x => EtubeTuple.Create(x, FunctionAgreementService.GetServerFileCheck(x, langName)))
                .Where(x => x.Item2 != null && latestRevision < x.Item2.Item1)
                .OrderByDescending(x => x.Item2.Item1)
                .Take(1)
                .Select(x => new AgreementFileDownloadInfo {
                    FileName = x.Item1.FileName,
                    DownloadUrl = x.Item1.DownloadUrl,
                    Md5 = x.Item1.Md5,
                })
                .ToList();
            if (!agreement.FileDownInfos.Any()) {
                return true;
            }

            var download = new AgreementFileDownload();
            download.FileDownInfos = agreement.FileDownInfos;
            try {
                download.Start();
            }
            catch (WebException) {
                // AgreementFileDownload がログに記録済み
                return false;
            }

            var succeeded = agreement.FileDownInfos.All(
                x => File.Exists(Path.Combine(ApplicationManualFile.ManualDirPath, x.FileName)));
            if (succeeded) {
                result.UpdatedItems |= UpdateCheckItems.Agreement;
            }
            return succeeded;
        }

        /// <summary>
        /// 必要な言語の説明書（MANU_*）のうち、手元のものより新しいリビジョンのものをダウンロードします。
        /// </summary>
        private static bool DownloadManuals(IEnumerable<DownloadItem> downloadItems, UpdateCheckResult result)
        {
            var langs = ApplicationManualService.GetNeedLanguages(MainFormManager.MainFormLanguageName);
            var fileDownInfos = new List<ManualFileDownloadInfo>();
            foreach (var item in downloadItems.Where(x => ResponseXml.SpecialComponentType.ManualRegex.IsMatch(x.ItemName))) {
                // 電子取扱説明書は対象バージョンのものだけ、それ以外はユーザーマニュアル
                var regex = ApplicationManualFile.FileNameRegex;
                var m = regex.Match(item.FileName);
                if (m.Success && m.Groups["ver"].Value != ApplicationManualService.ManualVersion) {
                    continue;
                }
                if (!m.Success) {
                    regex = UserManualService.FileNameRegex;
                    m = regex.Match(item.FileName);
                }
                if (!m.Success || !langs.Contains(m.Groups["lang"].Value)) {
                    continue;
                }

                var revision = int.Parse(m.Groups["rev"].Value);
                if (GetLatestRevision(regex, m) < revision) {
                    fileDownInfos.Add(new ManualFileDownloadInfo {
                        FileName = item.FileName,
                        Revision = revision,
                        DownloadUrl = item.DownloadUrl,
                        Md5 = item.Md5,
                    });
                }
            }
            var manual = new ManualDownloadInfo();
            manual.FileDownInfos = fileDownInfos;
            if (!manual.FileDownInfos.Any()) {
                return true;
            }

            var download = new FileDownloadNoDialog();
            foreach (var info in manual.FileDownInfos) {
                download.AddDownloadItem(info.DownloadUrl, Path.Combine(ApplicationManualFile.ManualDirPath, info.FileName), info.Md5);
            }
            download.Start();

            var downloaded = manual.FileDownInfos.Count(
                x => File.Exists(Path.Combine(ApplicationManualFile.ManualDirPath, x.FileName)));
            if (downloaded > 0) {
                ManualService.RemoveOldRevisionFiles();
                result.UpdatedItems |= UpdateCheckItems.Manual;
            }
            return downloaded == manual.FileDownInfos.Count();
        }

        /// <summary>
        /// リビジョン以外の名前が同じ説明書の、手元の最新リビジョンを返します。無いときは -1 です。
        /// </summary>
        private static int GetLatestRevision(Regex regex, Match target)
        {
            return new DirectoryInfo(ApplicationManualFile.ManualDirPath).GetFiles()
                .Select(f => regex.Match(f.Name))
                .Where(m => m.Success
                    && m.Groups["base"].Value == target.Groups["base"].Value
                    && m.Groups["ver"].Value == target.Groups["ver"].Value
                    && m.Groups["lang"].Value == target.Groups["lang"].Value)
                .Select(m => int.Parse(m.Groups["rev"].Value))
                .DefaultIfEmpty(-1)
                .Max();
        }
    }
}
