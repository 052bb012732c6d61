using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユーザ用インターフェース
    /// </summary>
    [ServiceSupportApi(ImplementedBy = typeof(User))]
    public interface IUser
    {
        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="email">電子メールアドレス</param>
        /// <returns>応答</returns>
        InitPasswordResponse InitPassword(string userId, string email);

        /// <summary>
        /// パスワード更新
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="currentPassword">現在のパスワード</param>
        /// <param name="password">変更後のパスワード</param>
        /// <returns>応答</returns>
        UpdatePasswordResponse UpdatePassword(string userId, string currentPassword, string password);

        /// <summary>
        /// ユーザ登録
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="userType">ユーザ種別</param>
        /// <param name="mailAddress">メールアドレス</param>
        /// <param name="contry">国名</param>
        /// <param name="companyName">会社名</param>
        /// <param name="zipCode">郵便番号</param>
        /// <param name="address1">住所1</param>
        /// <param name="address2">住所2</param>
        /// <param name="contactPerson">担当者名</param>
        /// <param name="telefon">電話番号</param>
        /// <returns>応答</returns>
        RegistUserResponse RegistUser(string userId, string userType, string mailAddress, string contry, string companyName, string zipCode, string address1, string address2, string contactPerson, string telefon);

        /// <summary>
        /// [ Send UserId ] ボタン押下
        /// </summary>
        /// <param name="email">電子メール</param>
        /// <returns>応答</returns>
        SendUserIdResponse SendUserId(string email);

        /// <summary>
        /// 保証会社情報を取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <returns>応答</returns>
        GetUserResponse GetUser(string userId);
    }
}
