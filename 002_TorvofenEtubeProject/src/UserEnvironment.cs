using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ユーザーごとの作業環境。アプリケーションデータフォルダは全ユーザーで共有なので、
    /// _UserEnvironment.datにWindowsのユーザー名ごとに保存する。
    /// </summary>
    public static class UserEnvironment
    {
        private const string USER_ENVIRONMENT_FILE_NAME = "_UserEnvironment.dat";

        private static Dictionary<string, UserEnvironmentData> users = new Dictionary<string, UserEnvironmentData>();

        /// <summary>
        /// 現在のユーザーの作業環境
        /// </summary>
        public static UserEnvironmentData CurrentUser
        {
            get
            {
                UserEnvironmentData user;
                if (!users.TryGetValue(Environment.UserName, out user))
                {
                    user = new UserEnvironmentData();
                    users[Environment.UserName] = user;
                }
                return user;
            }
        }

        /// <summary>
        /// ファイルから読み込む。ファイルがないか読めなければ初期値になる。
        /// </summary>
        public static bool LoadFile()
        {
            users = new Dictionary<string, UserEnvironmentData>();
            string filePath = GetFilePath();
            if (!File.Exists(filePath))
            {
                return true;
            }
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    users = (Dictionary<string, UserEnvironmentData>)new BinaryFormatter().Deserialize(stream);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ファイルに保存する。
        /// </summary>
        public static bool SaveFile()
        {
            try
            {
                using (FileStream stream = new FileStream(GetFilePath(), FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, users);
                }
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
            return true;
        }

        private static string GetFilePath()
        {
            return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, USER_ENVIRONMENT_FILE_NAME);
        }
    }

    /// <summary>
    /// ひとりのユーザーの作業環境
    /// </summary>
    [Serializable]
    public class UserEnvironmentData
    {
        public UserEnvironmentData()
        {
            PreviousWorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// 前回ファイルを保存したフォルダ
        /// </summary>
        public string PreviousWorkingDirectory { get; set; }
    }
}
