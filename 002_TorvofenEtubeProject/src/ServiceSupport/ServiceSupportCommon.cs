using System;
using System.IO;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// サービスサポート共通処理
    /// </summary>
    public static class ServiceSupportCommon
    {
        /// <summary>
        /// 自動ログイン: while nobody is logged in, logs in again with the saved access key, if the
        /// API still accepts it. Without network the user simply stays logged out.
        /// </summary>
        public static void AutoLogin()
        {
            if (ServiceSupportUser.Current.IsLogin || !File.Exists(LoginJournal.GetFullPathName()) || !File.Exists(LoginJournal.GetUserIdFullPathName()))
            {
                return;
            }
            try
            {
                if (ServiceSupportFactory.Create<ILogin>().Autologin().result.Success)
                {
                    ServiceSupportUser.Current.Login(LoginJournal.ReadUserIdFile(), null);
                }
            }
            catch (Exception ex)
            {
                Log.ExceptionLog(ex);
            }
        }
    }
}
