using System;


namespace Torvofen.EtubeProject.Service.Download
{
    /// <summary>
    /// アップデートの判定種別を表す列挙です。
    /// </summary>
    [Flags]
    public enum UpdateCheckItems : int
    {
        /// <summary>
        /// 全てがアップデート対象外です。
        /// </summary>
        None         = 0,
        /// <summary>
        /// アプリケーションがアップデート対象に含まれます。
        /// </summary>
        Application  = 1,
        /// <summary>
        /// ファームウェアがアップデート対象に含まれます。
        /// </summary>
        Firmware     = 2,
        /// <summary>
        /// 手動チェックで対象に含まれます。
        /// </summary>
        Manual       = 4,
        /// <summary>
        /// 機能アップデート同意書がアップデート対象に含まれます。
        /// </summary>
        Agreement    = 8,
        /// <summary>
        /// 表示閾値判定で対象に含まれます。
        /// </summary>
        Threshold    = 16,
        /// <summary>
        /// OS対象判定で対象に含まれます。
        /// </summary>
        OsSupport    = 32,
    }
}
