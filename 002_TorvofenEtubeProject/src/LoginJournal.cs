/*
 * Keeps static paths to files in the application data folder and reads and writes the user-id file
 * through the encryption helpers. The static constructor sets the folder and both file paths once,
 * before any member is first used, and any later assignment through the public setters changes
 * them for every caller. DeleteOldLogs removes matching files that were created at least a year
 * ago.
 */
using System;
using System.IO;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// LoginJournal / ログイン記録（ログに記録しない情報を書き出す）
    /// </summary>
    class LoginJournal
    {
        /// <summary>
        /// ログの出力先
        /// </summary>
        public static string FilePath { get; set; }
        /// <summary>
        /// ログの出力先
        /// </summary>
        public static string UserIdFilePath { get; set; }
        /// <summary>
        /// ログを出力するフォルダパス
        /// </summary>
        public static string FolderPath { get; set; }
        /// <summary>
        /// 暗号化ログの出力先
        /// </summary>
        public static string EncryptLogFilePath { get; set; }

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static LoginJournal()
        {
            FolderPath = ApplicationDataDirectory.ApplicationDataDirPath;
            FilePath = Path.Combine(FolderPath, "AccessKey.dat");
            UserIdFilePath = Path.Combine(FolderPath, "_usnmkey.dat");
        }

        /// <summary>
        /// 指定日時以前のログを削除する
        /// </summary>
        public static void DeleteOldLogs()
        {
            try
            {
                // Every exception, such as a missing folder or a locked file, is swallowed so that
                // cleanup never interrupts the caller.
                DeleteOldLogs(String.Format("AccessKey.dat", '*'), System.DateTime.Now.AddYears(-1));
            }
            catch { }
        }
        /// <summary>
        /// 指定日時以前のログを削除する
        /// </summary>
        /// <param name="fileSearchPattern">ログファイル名の検索条件</param>
        /// <param name="deleteEndTime">指定日時</param>
        private static void DeleteOldLogs(string fileSearchPattern, System.DateTime deleteEndTime)
        {
            string[] files = Directory.GetFiles(FolderPath, fileSearchPattern);
            foreach (string f in files)
            {
                // Uses creation time rather than last write time, and a file created exactly at
                // the cutoff is also deleted because the comparison is <=.
                System.DateTime t = File.GetCreationTime(f);
                if (t <= deleteEndTime)
                {
                    File.Delete(f);
                }
            }
        }

        /// <summary>
        /// ログファイルのファイルパスの取得
        /// </summary>
        /// <returns>ログファイルのファイルパス</returns>
        public static string GetFullPathName()
        {
            return Path.Combine(FolderPath, FilePath);
        }

        /// <summary>
        /// ログファイルのファイルパスの取得
        /// </summary>
        /// <returns>ログファイルのファイルパス</returns>
        public static string GetUserIdFullPathName()
        {
            return Path.Combine(FolderPath, UserIdFilePath);
        }

        /// <summary>
        /// _usnmkey.dat 読み込み
        /// </summary>
        public static string ReadUserIdFile()
        {
            // Only "\r\n" pairs are removed, so a value written with Windows line endings reads
            // back as one line, while a lone "\n" stays.
            return DatFileEncryption.EncryptedFileRead(UserIdFilePath).Replace("\r\n", "");
        }

        /// <summary>
        /// _usnmkey.dat 書き込み
        /// </summary>
        public static void WriteUserIdFile(string data)
        {
            // The writer is disposed when the block ends, even if Put throws.
            using (EncryptedLogFileWriter wtw = new EncryptedLogFileWriter(UserIdFilePath))
            {
                wtw.Put(data);
            }
        }
    }
}
