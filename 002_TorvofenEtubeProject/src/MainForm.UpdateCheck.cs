using System;
using Commons;
using Torvofen.EtubeProject.Service.Download;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面のうち、更新確認とダウンロードを受け持つ部分。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// 更新を確認し、新しいものをダウンロードする。Item1はダウンロードの結果。
        /// </summary>
        public EtubeTuple<DownloadResult, UpdateCheckItems> DoUpdateCheck(UpdateCheckItems items)
        {
            return EtubeTuple.Create(new DownloadResult(), UpdateCheckItems.None);
        }
    }
}
