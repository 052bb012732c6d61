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

        /// <summary>
        /// 自動ログインしてからAPIを使う処理をし、ログイン名の表示を更新する。処理が例外で終われば、
        /// それをログに残してfalseを返す。
        /// </summary>
        public static bool Call(Action action)
        {
            AutoLogin();
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                Log.ExceptionLog(ex);
                return false;
            }
            finally
            {
                ServiceSupportUser.Current.UpdateLoginName();
            }
        }
    }
}
