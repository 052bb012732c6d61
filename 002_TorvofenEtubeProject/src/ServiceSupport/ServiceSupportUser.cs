using System;
using System.IO;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.ServiceSupport
{
    /// <summary>
    /// サービスサポートのログインユーザ: who is logged in, the screen authorities of that user,
    /// and the saved login (LoginJournal's AccessKey.dat and _usnmkey.dat) used by auto-login.
    /// </summary>
    public class ServiceSupportUser
    {
        /// <summary>
        /// 画面権限のチェック対象 (its name is the check target sent to the API)
        /// </summary>
        public enum authType
        {
            /// <summary>
            /// Warranty画面を使えるか
            /// </summary>
            WarrantyAvailable,

            /// <summary>
            /// EMTB DU制限を解除できるか
            /// </summary>
            CanCancelEMTBDULimitation,
        }

        /// <summary>
        /// 現在のユーザ
        /// </summary>
        public static ServiceSupportUser Current { get; private set; } = new ServiceSupportUser();

        /// <summary>
        /// ログインした
        /// </summary>
        public event EventHandler LoggedIn;

        /// <summary>
        /// ログアウトした
        /// </summary>
        public event EventHandler LoggedOut;

        /// <summary>
        /// 表示するログイン名を更新する時 (the main window shows UserId while IsLogin)
        /// </summary>
        public event EventHandler LoginNameUpdated;

        /// <summary>
        /// ログイン中か
        /// </summary>
        public bool IsLogin { get; private set; }

        /// <summary>
        /// ログインユーザID
        /// </summary>
        public string UserId { get; private set; }

        private ServiceSupportUser()
        {
        }

        /// <summary>
        /// 画面権限を問い合わせる
        /// </summary>
        /// <param name="type">チェック対象</param>
        /// <returns>応答 (authSuccess: granted)</returns>
        public GetScreenAuthorityResponse authCheck(authType type)
        {
            return ServiceSupportFactory.Create<IAuthority>().GetScreenAuthority(UserId, type.ToString());
        }

        /// <summary>
        /// ログイン状態にする; with an access key, the login is saved for the next auto-login.
        /// </summary>
        internal void Login(string userId, string accessKey)
        {
            if (accessKey != null)
            {
                File.WriteAllText(LoginJournal.GetFullPathName(), accessKey);
                LoginJournal.WriteUserIdFile(userId);
            }
            UserId = userId;
            IsLogin = true;
            LoggedIn?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ログアウトする (the saved login is removed, so the next start does not log in again)
        /// </summary>
        public void Logout()
        {
            File.Delete(LoginJournal.GetFullPathName());
            File.Delete(LoginJournal.GetUserIdFullPathName());
            UserId = null;
            IsLogin = false;
            LoggedOut?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 表示するログイン名を更新する
        /// </summary>
        public void UpdateLoginName()
        {
            LoginNameUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
