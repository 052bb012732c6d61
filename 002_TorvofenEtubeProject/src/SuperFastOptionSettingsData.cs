using System;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 超高速化オプションの設定(SuperFastOptionSettingsが保存する)
    /// </summary>
    [Serializable]
    public class SuperFastOptionSettingsData
    {
        /// <summary>
        /// 超高速化を使うかどうか
        /// </summary>
        public bool UseSuperFast { get; set; }

        /// <summary>
        /// 初期値に戻す。
        /// </summary>
        public void Initialize()
        {
            UseSuperFast = false;
        }
    }
}
