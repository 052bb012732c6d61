using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// ユーザ (APIs "InitPassword", "UpdatePassword", "RegistUser", "SendUserId", "GetUser")
    /// </summary>
    internal class User : IUser
    {
        public InitPasswordResponse InitPassword(string userId, string email)
        {
            var request = new InitPasswordRequest();
            request.data.user_id = userId;
            request.data.email = email;
            return ServiceSupportClient.Post<InitPasswordRequest, InitPasswordResponse>("InitPassword", request);
        }

        public UpdatePasswordResponse UpdatePassword(string userId, string currentPassword, string password)
        {
            var request = new UpdatePasswordRequest();
            request.data.user_id = userId;
            request.data.current_password = currentPassword;
            request.data.password = password;
            return ServiceSupportClient.Post<UpdatePasswordRequest, UpdatePasswordResponse>("UpdatePassword", request);
        }

        public RegistUserResponse RegistUser(string userId, string userType, string mailAddress, string contry, string companyName, string zipCode, string address1, string address2, string contactPerson, string telefon)
        {
            var request = new RegistUserRequest();
            request.data.user_id = userId;
            request.data.user_type = userType;
            request.data.mail_address = mailAddress;
            request.data.country = contry;
            request.data.company_name = companyName;
            request.data.zip_code = zipCode;
            request.data.address1 = address1;
            request.data.address2 = address2;
            request.data.contact_person = contactPerson;
            request.data.telefon = telefon;
            return ServiceSupportClient.Post<RegistUserRequest, RegistUserResponse>("RegistUser", request);
        }

        public SendUserIdResponse SendUserId(string email)
        {
            var request = new SendUserIdRequest();
            request.data.email = email;
            return ServiceSupportClient.Post<SendUserIdRequest, SendUserIdResponse>("SendUserId", request);
        }

        public GetUserResponse GetUser(string userId)
        {
            var request = new GetUserRequest();
            request.data.user_id = userId;
            return ServiceSupportClient.Post<GetUserRequest, GetUserResponse>("GetUser", request);
        }
    }
}
