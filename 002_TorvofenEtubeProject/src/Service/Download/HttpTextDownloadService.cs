/*
 * Downloads a text resource over HTTP in one blocking call. The static Download method runs a
 * private Downloader subclass through Get, so the response is complete when the result is
 * returned. GetImpl applies the proxy settings, waits for the response, and copies the status
 * code, headers and whole body into the result. A failed request surfaces as an exception from
 * GetResponse, which Get records as ReadError with the exception attached.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Collections.Generic;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// テキストをダウンロードする機能を提供します。
    /// </summary>
    public class HttpTextDownloadService: DownloadServiceBase
    {
        /// <summary>
        /// 指定した URL のリソースをダウンロードします。
        /// </summary>
        /// <param name="url">ダウンロードする URL</param>
        /// <returns>ダウンロード結果</returns>
        public static HttpTextDownloadResult Download(String url)
        {
            // A fresh downloader per call. This subclass keeps no state of its own.
            var dl = new HttpTextDownloader();
            return dl.Get(url) as HttpTextDownloadResult;
        }

        /// <summary>
        /// HTTP テキストダウンローダーです。
        /// </summary>
        private class HttpTextDownloader: Downloader
        {
            /// <summary>
            /// ダウンロード結果を作成します。
            /// </summary>
            /// <returns>HTTP テキストダウンロード結果</returns>
            protected override DownloadResult CreateDownloadResult()
            {
                // Returning the text result type lets GetImpl and the caller cast the result back
                // safely.
                return new HttpTextDownloadResult();
            }

            /// <summary>
            /// URL に実際にダウンロードを行います。
            /// </summary>
            /// <param name="url">ダウンロードするリソースの URL</param>
            /// <param name="result">ダウンロードの結果</param>
            protected override void GetImpl(String url, DownloadResult result)
            {
                // The cast matches because Get passes in the object made by CreateDownloadResult.
                var txtDlResult = result as HttpTextDownloadResult;
                var request = (HttpWebRequest)WebRequest.Create(url);

                // プロキシを設定
                ApplicationSettingsDataOperation.GetInstance().Data
                    .ProxySettings.SetProxyTo(request);

                // 応答からテキストを受信
                using (var response = (HttpWebResponse)request.GetResponse()) {
                    // HTTP 応答ステータスコードを保存
                    txtDlResult.HttpStatusCode = response.StatusCode;

                    // HTTP 応答ヘッダの情報を保存
                    txtDlResult.ResponseHeaders = new Dictionary<String, String>();
                    // The headers are copied into a plain dictionary so they stay available after
                    // the response is disposed.
                    foreach (var key in response.Headers.Keys.Cast<String>()) {
                        txtDlResult.ResponseHeaders.Add(key, response.Headers[key]);
                    }

                    // StreamReader built from a stream alone decodes as UTF-8 unless the body
                    // starts with a byte-order mark.
                    using (var stream = new StreamReader(response.GetResponseStream()))
                        txtDlResult.ResponseText = stream.ReadToEnd();
                }
                // This is reached only if nothing above threw, so Finished means the whole body
                // was read.
                txtDlResult.Status = DownloadStatus.Finished;
            }
        }
    }
}
