using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// ユニットデータ送信: sends the unit data files that UnitDataManager writes through
    /// IUnitDataRegister.
    /// </summary>
    public static class UnitDataWatcher
    {
        /// <summary>
        /// ユニットデータ監視スレッドを開始する
        /// </summary>
        public static void Start()
        {
            new UploadWatcher(UnitDataManager.UnitDataFolderPath, "*.json", null,
                path => ServiceSupportFactory.Create<IUnitDataRegister>().Register(path)).Start();
        }
    }
}
