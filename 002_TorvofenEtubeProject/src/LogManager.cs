using System;
using System.IO;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ログファイルの置き場所。ログはアプリケーションデータフォルダのLogフォルダに置く。
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// ログのフォルダ(ApplicationDataDirectoryが作る)
        /// </summary>
        public static string LogFolderPath
        {
            get { return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, "Log"); }
        }

        /// <summary>
        /// この画面のログ(平文)。ログ画面の保存でこのファイルをコピーする。
        /// </summary>
        public static string LogFilePath { get; private set; }

        /// <summary>
        /// この画面の暗号化ログ
        /// </summary>
        public static string EncryptLogFilePath { get; private set; }

        /// <summary>
        /// 送信用暗号化ログのフォルダ: LogControl commits each sending log here, and
        /// ErrorLogWatcher registers every file in it except the one being written.
        /// </summary>
        public static string SendingEncryptLogFolderPath
        {
            get { return Path.Combine(LogFolderPath, "Sending"); }
        }

        /// <summary>
        /// 書き込み中の送信用暗号化ログ
        /// </summary>
        public static string SendingEncryptLogFilePath
        {
            get { return Path.Combine(SendingEncryptLogFolderPath, "Sending.dat"); }
        }

        /// <summary>
        /// ログファイルの名前を現在の日時で新しくする(ログ画面を作るたびに呼ぶ)。
        /// </summary>
        public static void UpdateLogFilePath()
        {
            string name = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            LogFilePath = Path.Combine(LogFolderPath, name + ".txt");
            EncryptLogFilePath = Path.Combine(LogFolderPath, name + ".dat");
        }

        /// <summary>
        /// 送信する暗号化ログのファイル名(例外の種類と日時; a name already taken gets _1, _2...)
        /// </summary>
        public static string GetActualSendingEncryptLogFilePath(string exceptionKind)
        {
            string name = Path.Combine(SendingEncryptLogFolderPath, exceptionKind + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            string path = name + ".dat";
            for (int i = 1; File.Exists(path); i++)
            {
                path = name + "_" + i + ".dat";
            }
            return path;
        }

        /// <summary>
        /// 1年より前のログを削除する
        /// </summary>
        public static void DeleteOldLogs()
        {
            DateTime deleteEndTime = DateTime.Now.AddYears(-1);
            foreach (string folder in new[] { LogFolderPath, SendingEncryptLogFolderPath })
            {
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                foreach (string f in Directory.GetFiles(folder))
                {
                    try
                    {
                        if (File.GetLastWriteTime(f) <= deleteEndTime)
                        {
                            File.Delete(f);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.ExceptionLog(e);
                    }
                }
            }
        }
    }
}
