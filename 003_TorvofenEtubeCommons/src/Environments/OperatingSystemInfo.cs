using System;
using Microsoft.Win32;

namespace Torvofen.EtubeCommons.Environments
{
    /// <summary>
    /// オペレーティングシステムの情報
    /// </summary>
    public static class OperatingSystemInfo
    {
        /// <summary>
        /// OSの製品名(例: "Microsoft Windows XP Professional Service Pack 3")を取得します。
        /// 製品名がレジストリから読めなければ、OSのバージョン文字列を返します。
        /// </summary>
        public static string GetLongName()
        {
            string productName = null;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    if (key != null)
                    {
                        productName = key.GetValue("ProductName") as string;
                    }
                }
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
            }

            if (string.IsNullOrEmpty(productName))
            {
                return Environment.OSVersion.VersionString;
            }
            return (productName + " " + Environment.OSVersion.ServicePack).Trim();
        }
    }
}
