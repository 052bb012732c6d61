using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// アプリケーション設定(ApplicationSettingsData)の読み込みと保存。
    /// 設定はアプリケーションデータフォルダの_ApplicationSettings.datに置く。
    /// </summary>
    public class ApplicationSettingsDataOperation
    {
        private const string SETTINGS_FILE_NAME = "_ApplicationSettings.dat";

        private static readonly ApplicationSettingsDataOperation instance = new ApplicationSettingsDataOperation();

        private ApplicationSettingsDataOperation()
        {
            Data = new ApplicationSettingsData();
        }

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static ApplicationSettingsDataOperation GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 現在の設定
        /// </summary>
        public ApplicationSettingsData Data { get; private set; }

        /// <summary>
        /// 設定をファイルから読み込む。ファイルがないか読めなければ初期値になる。
        /// </summary>
        public bool Load()
        {
            string filePath = GetFilePath();
            if (!File.Exists(filePath))
            {
                Data = new ApplicationSettingsData();
                return true;
            }
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    Data = (ApplicationSettingsData)new BinaryFormatter().Deserialize(stream);
                }
                return true;
            }
            catch
            {
                Data = new ApplicationSettingsData();
                return false;
            }
        }

        /// <summary>
        /// 設定をファイルに保存する。保存できなければ例外を投げる。
        /// </summary>
        public void Save()
        {
            using (FileStream stream = new FileStream(GetFilePath(), FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, Data);
            }
        }

        private static string GetFilePath()
        {
            return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, SETTINGS_FILE_NAME);
        }
    }
}
