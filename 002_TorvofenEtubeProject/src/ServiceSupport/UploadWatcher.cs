using System;
using System.IO;
using System.Threading;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// Sends each file that is in a folder, or that appears in it, through a service-support API
    /// on a background thread, and deletes the file once the API has taken it. A file that could
    /// not be sent stays and is tried again a minute later.
    /// </summary>
    internal class UploadWatcher
    {
        private const int RetryInterval = 60000;

        private readonly string folderPath;
        private readonly string filter;
        private readonly string writingFilePath;
        private readonly Func<string, ServiceSupportResult> register;
        private readonly AutoResetEvent changed = new AutoResetEvent(true);
        private FileSystemWatcher watcher;

        /// <param name="folderPath">監視フォルダ</param>
        /// <param name="filter">送信するファイル名のパターン</param>
        /// <param name="writingFilePath">書き込み中で送らないファイル (or null)</param>
        /// <param name="register">ファイルを登録するAPI</param>
        public UploadWatcher(string folderPath, string filter, string writingFilePath, Func<string, ServiceSupportResult> register)
        {
            this.folderPath = folderPath;
            this.filter = filter;
            this.writingFilePath = writingFilePath;
            this.register = register;
        }

        /// <summary>
        /// 監視を開始する
        /// </summary>
        public void Start()
        {
            Directory.CreateDirectory(folderPath);
            watcher = new FileSystemWatcher(folderPath, filter);
            watcher.Created += (sender, e) => changed.Set();
            watcher.Renamed += (sender, e) => changed.Set();
            watcher.EnableRaisingEvents = true;
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            while (true)
            {
                foreach (string path in Directory.GetFiles(folderPath, filter))
                {
                    if (path == writingFilePath)
                    {
                        continue;
                    }
                    try
                    {
                        if (register(path).Success)
                        {
                            File.Delete(path);
                        }
                    }
                    catch (Exception)
                    {
                        // 送れなかったファイルは次回に送る
                    }
                }
                changed.WaitOne(RetryInterval);
            }
        }
    }
}
