using System;
using Torvofen.EtubeProject.Models.WebApi;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// 更新確認の結果を保持するクラスです。
    /// </summary>
    public class UpdateCheckResult: DownloadResult
    {
        /// <summary>
        /// 新しいものをダウンロードした対象を取得または設定します。
        /// </summary>
        public UpdateCheckItems UpdatedItems;

        /// <summary>
        /// インストール済みより新しいアプリケーションの項目を取得または設定します。無いときは null です。
        /// </summary>
        public DownloadItem ApplicationItem;

        /// <summary>
        /// 応答ヘッダ Torvofen-Software-Update-URL で示されたアプリケーションの更新 URL を取得または設定します。
        /// </summary>
        public String ApplicationUpdateUrl;
    }
}
