using System.IO;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ログファイルの置き場所
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// 送信用暗号化ログのフォルダ: LogControl commits each sending log here, and
        /// ErrorLogWatcher registers every file in it except the one being written.
        /// </summary>
        public static string SendingEncryptLogFolderPath
        {
            get { return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, "Log", "Sending"); }
        }

        /// <summary>
        /// 書き込み中の送信用暗号化ログ
        /// </summary>
        public static string SendingEncryptLogFilePath
        {
            get { return Path.Combine(SendingEncryptLogFolderPath, "Sending.dat"); }
        }
    }
}
