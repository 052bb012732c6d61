/*
 * Downloads a file over HTTP to a local path. Each static Download call builds its own private
 * Downloader subclass holding the save path, buffer size and optional progress callback, then runs
 * the shared Get sequence. GetImpl applies the application proxy settings, stores the save path,
 * and starts an asynchronous response. The callback records the status code and headers, copies
 * the body to the file in buffer-sized chunks while reporting progress, and sets the final status.
 * Because the response is awaited asynchronously, Download returns as soon as the request is
 * issued. The rest of the result is filled in later on a callback thread, and until then its
 * Status reads Downloading.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// 主に HTTP プロトコルを使ってリソースをダウンロードするクラスを提供します。
/// </summary>
namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ファイルをダウンロードする機能を提供します。
    /// </summary>
    public class HttpFileDownloadService: DownloadServiceBase
    {
        /// <summary>
        /// 指定した URL のファイルをダウンロードします。
        /// </summary>
        /// <param name="url">ダウンロードするファイルの URL</param>
        /// <param name="savePath">ダウンロードしたファイルの保存先</param>
        /// <param name="bufSize">ダウンロード時のバッファサイズ（バイト）</param>
        /// <returns>ダウンロード結果</returns>
        public static HttpFileDownloadResult Download(
            String url, String savePath, Int32 bufSize)
        {
            // Passing null keeps the downloader's default no-op progress callback.
            return Download(url, savePath, bufSize, null);
        }

        /// <summary>
        /// 指定した URL のファイルをダウンロードします。
        /// </summary>
        /// <param name="url">ダウンロードするファイルの URL</param>
        /// <param name="savePath">ダウンロードしたファイルの保存先</param>
        /// <param name="bufSize">ダウンロード時のバッファサイズ（バイト）</param>
        /// <param name="progressCallback">進捗状況の通知先コールバック</param>
        /// <returns>ダウンロード結果</returns>
        public static HttpFileDownloadResult Download(
            String url, String savePath, Int32 bufSize,
            Action<Int32, Int32> progressCallback)
        {
            // A new instance per call keeps the save path, buffer size and callback separate
            // between downloads.
            var dl = new HttpFileDownloader(savePath, bufSize);
            if (progressCallback != null)
                dl.ProgressCallback = progressCallback;
            // The cast matches because CreateDownloadResult below always returns an
            // HttpFileDownloadResult.
            return dl.Get(url) as HttpFileDownloadResult;
        }

        /// <summary>
        /// HTTP ファイルダウンローダーです。
        /// </summary>
        private class HttpFileDownloader: Downloader
        {
            // 保存先のパス
            private String savePath;

            // バッファのサイズ（バイト）
            private Int32 bufSize;

            /// <summary>
            /// HTTP ファイルダウンローダークラスのインスタンスを初期化します。
            /// </summary>
            /// <param name="savePath">保存先のパス</param>
            /// <param name="bufSize">バッファのサイズ（バイト）</param>
            public HttpFileDownloader(String savePath, Int32 bufSize)
            {
                this.savePath = savePath;
                this.bufSize = bufSize;
                // A default no-op callback lets GetImpl invoke ProgressCallback without checking
                // it for null.
                this.ProgressCallback = (current, total) => { /* 空実装 */ };
            }

            /// <summary>
            /// ダウンロードの進捗状況通知に使うコールバック関数を取得または設定します。
            /// </summary>
            public Action<Int32, Int32> ProgressCallback { get; set; }

            /// <summary>
            /// ダウンロード結果を作成します。
            /// </summary>
            /// <returns>HTTP ファイルダウンロード結果</returns>
            protected override DownloadResult CreateDownloadResult()
            {
                // Get calls this first and hands the same object to GetImpl, which fills in the
                // HTTP-specific fields.
                return new HttpFileDownloadResult();
            }

            /// <summary>
            /// URL に実際にダウンロードを行います。
            /// </summary>
            /// <param name="url">ダウンロードするリソースの URL</param>
            /// <param name="result">ダウンロードの結果</param>
            protected override void GetImpl(String url, DownloadResult result)
            {
                // This is the object from CreateDownloadResult, so the cast gives the file result
                // type.
                var fileDlResult = result as HttpFileDownloadResult;
                var request = (HttpWebRequest)WebRequest.Create(url);

                // プロキシを設定
                ApplicationSettingsDataOperation.GetInstance().Data
                .ProxySettings.SetProxyTo(request);

                // 保存先ファイル
                fileDlResult.SavePath = savePath;

                // 非同期で HTTP 応答の受信を待機
                request.BeginGetResponse(new AsyncCallback(ar => {
                    // Everything from here on runs on the thread that completes the request,
                    // outside Get's try block. Exceptions thrown here are not turned into a status
                    // by Get.
                    HttpWebResponse response;
                    try {
                        // For HttpWebRequest, EndGetResponse throws WebException both on
                        // connection failures and on non-success HTTP statuses.
                        response = (HttpWebResponse)request.EndGetResponse(ar);
                    } catch (WebException) {
                        // On failure, only the status is set. The status code, headers and
                        // Exception field stay unset.
                        fileDlResult.Status = DownloadStatus.ReadError;
                        return;
                    }

                    // HTTP 応答ステータスコードを保存
                    fileDlResult.HttpStatusCode = response.StatusCode;

                    // HTTP 応答ヘッダの情報を保存
                    fileDlResult.ResponseHeaders = new Dictionary<String, String>();
                    // The header collection exposes its keys as a non-generic collection, hence
                    // the Cast. Each header name appears once, and its indexer returns the
                    // combined value.
                    foreach (var key in response.Headers.Keys.Cast<String>()) {
                        fileDlResult.ResponseHeaders.Add(key, response.Headers[key]);
                    }

                    // ダウンロードするデータの長さ
                    Int32 contentLength = (Int32)response.ContentLength;

                    // ダウンロード済みのバイト数
                    Int32 currLength = 0;

                    // ダウンロードの進捗状況を通知
                    ProgressCallback.Invoke(currLength, contentLength);

                    // データの受信用バッファ
                    Byte[] buf = new Byte[bufSize];

                    // データの読取り数
                    Int32 readLength;

                    // 保存先ファイルのストリーム
                    using (var ms = File.Create(fileDlResult.SavePath)) {
                        // The response stream is read until Read returns 0, which marks the end of
                        // the body.
                        using (var ss = response.GetResponseStream()) {
                            while (true) {
                                // データを受信
                                if ((readLength = ss.Read(buf, 0, bufSize)) > 0) {
                                    // データを書込み
                                    ms.Write(buf, 0, readLength);
                                    // The running total is reported together with ContentLength.
                                    // With a 1000-byte body and a 400-byte buffer, the callback
                                    // sees (0,1000), (400,1000), (800,1000) and (1000,1000).
                                    currLength += readLength;

                                    // ダウンロードの進捗状況を通知
                                    ProgressCallback.Invoke(currLength, contentLength);
                                } else
                                    break;
                            }
                        }
                    }
                    // Counts bytes against the byte-based ContentLength. ContentLength is -1
                    // when the server sends no length, so the count cannot be compared then.
                    fileDlResult.Status = (contentLength < 0 || currLength == contentLength)
                        ? DownloadStatus.Finished : DownloadStatus.ReadError;
                }), request);
            }
        }
    }
}
