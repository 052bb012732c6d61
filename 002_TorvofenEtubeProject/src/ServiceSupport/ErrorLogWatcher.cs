using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// エラー通知: sends the encrypted error logs that LogControl commits to
    /// LogManager.SendingEncryptLogFolderPath through IErrorLogRegister.
    /// </summary>
    public static class ErrorLogWatcher
    {
        /// <summary>
        /// エラー通知スレッドを開始する
        /// </summary>
        public static void Start()
        {
            new UploadWatcher(LogManager.SendingEncryptLogFolderPath, "*", LogManager.SendingEncryptLogFilePath,
                path => ServiceSupportFactory.Create<IErrorLogRegister>().Register(path)).Start();
        }
    }
}
