using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// アカウント (APIs "Login", "AutoLogin", "UpdateExpiredDate")
    /// </summary>
    internal class Login : ILogin
    {
        LoginResponse ILogin.Login(string userId, string password)
        {
            var request = new LoginRequest();
            request.data.user_id = userId;
            request.data.password = password;
            return ServiceSupportClient.Post<LoginRequest, LoginResponse>("Login", request);
        }

        public AutoLoginResponse Autologin()
        {
            // 保存したアクセスキー(access)と、そのユーザID
            var request = new AutoLoginRequest();
            request.data.user_id = LoginJournal.ReadUserIdFile();
            return ServiceSupportClient.Post<AutoLoginRequest, AutoLoginResponse>("AutoLogin", request);
        }

        public UpdateExpiredDateResponse UpdateExpiredDate(string userId)
        {
            var request = new UpdateExpiredDateRequst();
            request.data.user_id = userId;
            return ServiceSupportClient.Post<UpdateExpiredDateRequst, UpdateExpiredDateResponse>("UpdateExpiredDate", request);
        }
    }
}
