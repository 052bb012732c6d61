namespace Torvofen.EtubeProject.Models.WebApi {
    /// <summary>
    /// 更新確認ページの一覧の1項目（TorvofenExecutable）
    /// </summary>
    public class DownloadItem {
        /// <summary>
        /// アイテム名（componentGroup）。説明書は "MANU_" で始まる。
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// タイプ（SOFTWARE / FIRMWARE）
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// バージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// ダウンロードURL
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// ファイル名（ツールがダウンロードするファイル名）
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ファイルのMD5（小文字の16進数）
        /// </summary>
        public string Md5 { get; set; }
    }
}
