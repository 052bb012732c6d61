/*
 * Runs each download through one fixed sequence and keeps a process-wide count of downloads in
 * progress. Get asks the subclass for its own result object through CreateDownloadResult, marks it
 * Downloading, raises the count, calls GetImpl to do the transfer, and turns any exception into a
 * ReadError status. A finally block then lowers the count again. The counter and the change event
 * are static, so they are shared by every Downloader subclass and instance, and handlers see the
 * total across all of them.
 */
using System;
using System.Threading;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// ダウンローダの基本クラスです。
    /// </summary>
    public abstract class Downloader
    {
        #region -- Static Field --
        // ダウンロードイベント
        private static EventHandler<DownloadingCountEventArgs> downloadingCountChanged
            = delegate { /* 空実装 */ };

        // 発行中のダウンロード総数
        private static Int32 downloadingCount;
        #endregion

        #region -- Abstract Methods --
        /// <summary>
        /// ダウンロード結果を作成します。
        /// </summary>
        /// <returns>ダウンロード結果</returns>
        /// <remarks>
        /// <para>
        /// 実装クラスは、このメソッドをオーバーライドし、ダウンロードの種類に適したダウンロード結果のインスタンスを返さなければなりません。
        /// </para>
        /// <para>
        /// このメソッドは Get メソッドから呼び出されます。
        /// </para>
        /// </remarks>
        protected abstract DownloadResult CreateDownloadResult();

        /// <summary>
        /// URL に実際にダウンロードを行います。
        /// </summary>
        /// <param name="url">ダウンロードするリソースの URL</param>
        /// <param name="result">ダウンロードの結果</param>
        /// <remarks>
        /// このメソッドは Get メソッドから呼び出されます。
        /// </remarks>
        protected abstract void GetImpl(string url, DownloadResult result);
        #endregion

        #region -- Static Event --
        /// <summary>
        /// ダウンロードの発行総数が変更されたときに呼び出されます。
        /// </summary>
        public static event EventHandler<DownloadingCountEventArgs> DownloadingCountChanged
        {
            // A synchronized static accessor locks on the type, so subscriptions made from several
            // threads at once are applied one after another and none is lost.
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { downloadingCountChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { downloadingCountChanged -= value; }
        }
        #endregion

        #region -- Static Property --
        /// <summary>
        /// ダウンロードの発行総数を取得します。
        /// </summary>
        public static Int32 DownloadingCount
        {
            // VolatileRead makes readers see the latest value that Interlocked.Add wrote on
            // another thread.
            get { return Thread.VolatileRead(ref downloadingCount); }
        }
        #endregion

        #region -- Public Method --
        /// <summary>
        /// 指定された URL のダウンロードを行います。
        /// </summary>
        /// <param name="url">ダウンロードする URL</param>
        /// <returns>ダウンロード結果</returns>
        public DownloadResult Get(String url)
        {
            // The result is created before the counter moves, so if CreateDownloadResult throws,
            // the exception leaves Get and the count is not changed.
            var result = CreateDownloadResult();
            result.Status = DownloadStatus.Downloading;

            // If an event handler throws during the first notification, it is caught like a failed
            // download and the finally block still lowers the count.
            try
            {
                // 発行中のダウンロード総数を進める
                var latest = Interlocked.Add(ref downloadingCount, 1);
                // The field starts as an empty delegate, so it can be invoked without a null
                // check. Count is the value right after this thread's change: two overlapping
                // calls report 1 and then 2.
                downloadingCountChanged(
                    this, new DownloadingCountEventArgs { Count = latest });

                // URL に実際にダウンロードを行う
                GetImpl(url, result);
            }
            catch (System.Net.WebException ex)
            {
                // WebException is treated as an ordinary network failure and is only recorded on
                // the result, not logged.
                result.Status = DownloadStatus.ReadError;
                result.Exception = ex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged as well before it is recorded.
                Log.ExceptionLog(ex);
                result.Status = DownloadStatus.ReadError;
                result.Exception = ex;
            }
            finally
            {
                // 発行中のダウンロード総数を戻す
                var latest = Interlocked.Add(ref downloadingCount, -1);
                // Handlers run on the thread that called Get, once before the transfer and once
                // after it.
                downloadingCountChanged(
                    this, new DownloadingCountEventArgs { Count = latest });
            }

            // The status returned is whatever GetImpl set. If GetImpl returns without setting it
            // or throwing, it stays Downloading.
            return result;
        }
        #endregion

        /// <summary>
        /// ダウンロード数の変更イベントに関連付けられたデータです。
        /// </summary>
        public class DownloadingCountEventArgs : EventArgs
        {
            /// <summary>
            /// ダウンロード数を取得または設定します。
            /// </summary>
            public Int32 Count { get; set; }
        }
    }
}
