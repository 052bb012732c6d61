using System;
using System.Net;
using System.Collections.Generic;

/// <summary>
/// 主に HTTP プロトコルを使ってリソースをダウンロードするクラスを提供します。
/// </summary>
namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// Description of HttpTextDownloadResult.
    /// </summary>
    public class HttpTextDownloadResult: DownloadResult
    {
        /// <summary>
        /// サーバーから受信した応答テキストを取得または設定します。
        /// </summary>
        public String ResponseText;

        /// <summary>
        /// サーバーから返された HTTP 応答ステータスコードを取得または設定します。
        /// </summary>
        public HttpStatusCode HttpStatusCode;

        /// <summary>
        /// サーバーから返された HTTP 応答のヘッダを取得または設定します。
        /// </summary>
        public IDictionary<String, String> ResponseHeaders;
    }
}
