using System;

namespace Torvofen.EtubeCommons.Environments
{
    /// <summary>
    /// 端末情報（サービスサポートとユニットデータに送る terminal_info）
    /// </summary>
    public static class TerminalInfo
    {
        /// <summary>
        /// 端末情報の文字列を取得します（OSと.NETのバージョン）。
        /// </summary>
        /// <returns>端末情報</returns>
        public static string Get()
        {
            return string.Format("{0}; CLR {1}", Environment.OSVersion.VersionString, Environment.Version);
        }
    }
}
