using System;
using System.Net;
using System.Collections.Generic;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// Description of HttpFileDownloadResult.
    /// </summary>
    public class HttpFileDownloadResult: DownloadResult
    {
        /// <summary>
        /// サーバーから返された HTTP 応答ステータスコードを取得または設定します。
        /// </summary>
        public HttpStatusCode HttpStatusCode;

        /// <summary>
        /// サーバーから返された HTTP 応答のヘッダを取得または設定します。
        /// </summary>
        public IDictionary<String, String> ResponseHeaders;

        /// <summary>
        /// ダウンロードしたファイルの保存先のパスを取得または設定します。
        /// </summary>
        public String SavePath;
    }
}
