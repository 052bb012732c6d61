using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeProject.Service.Download;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面のうち、更新確認とダウンロードを受け持つ部分。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// 更新を確認し、新しいものをダウンロードする。Item1はダウンロードの結果、Item2は新しくなった対象。
        /// 新しいアプリケーションがあれば確認の上インストーラーをダウンロードし、アップグレードツールに
        /// 渡して終了する。手動チェック（Manual）のときは結果を表示する。
        /// </summary>
        public EtubeTuple<DownloadResult, UpdateCheckItems> DoUpdateCheck(UpdateCheckItems items)
        {
            Cursor = Cursors.WaitCursor;
            var result = UpdateCheckService.Check(items);
            Cursor = Cursors.Default;

            if (result.ApplicationItem != null &&
                MessageDialog.ShowConfirm(string.Format(GetUpdateCheckText("MsgApplicationUpdate"), result.ApplicationItem.Version)) == DialogResult.Yes)
            {
                Cursor = Cursors.WaitCursor;
                var installerPath = UpdateCheckService.DownloadApplication(result);
                Cursor = Cursors.Default;
                if (installerPath != null)
                {
                    // アップグレードツールがこのプログラムの終了を待ってインストーラーを実行する
                    Process.Start(Path.Combine(Application.StartupPath, Constants.UpgradeToolFilename), "\"" + installerPath + "\"");
                    Close();
                    result.Status = DownloadStatus.Canceled;
                    return EtubeTuple.Create<DownloadResult, UpdateCheckItems>(result, result.UpdatedItems);
                }
                result.Status = DownloadStatus.ReadError;
            }

            if (items.Contains(UpdateCheckItems.Manual))
            {
                if (result.Status != DownloadStatus.Finished)
                    MessageDialog.ShowWarning(TextTableManager.GetCommonText("DownLoadFailed"));
                else if (result.UpdatedItems == UpdateCheckItems.None && result.ApplicationItem == null)
                    MessageDialog.ShowInformation(GetUpdateCheckText("MsgUpToDate"));
                else if (result.UpdatedItems != UpdateCheckItems.None)
                    MessageDialog.ShowInformation(GetUpdateCheckText("MsgDownloaded"));
            }
            return EtubeTuple.Create<DownloadResult, UpdateCheckItems>(result, result.UpdatedItems);
        }

        private static string GetUpdateCheckText(string key)
        {
            return TextTableManager.GetText(typeof(MainForm).FullName, key);
        }
    }
}
