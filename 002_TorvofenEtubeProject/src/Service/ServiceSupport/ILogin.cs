using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// アカウント用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(Login))]
    public interface ILogin
    {
        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="password">パスワード</param>
        /// <returns>応答</returns>
        LoginResponse Login(string userId, string password);

        /// <summary>
        /// 自動ログイン
        /// </summary>
        /// <returns>応答</returns>
        AutoLoginResponse Autologin();

        /// <summary>
        /// ログインユーザの現在有効期限日取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <returns>応答</returns>
        UpdateExpiredDateResponse UpdateExpiredDate(string userId);
    }
}
