using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    /// <summary>
    /// Base of the service-support requests: the authentication and the access key that every
    /// request carries beside its own data. It is sent wrapped by ServiceSupportRequestData as
    /// {"request":{"auth":{..},"access":{..},"data":{..}}}.
    /// </summary>
    [DataContract]
    public class ServiceSupportRequest
    {
        /// <summary>
        /// 認証情報(ユーザID、送信日時、ハッシュ)
        /// </summary>
        [DataMember]
        public ServiceSupportAuthentication auth { get; set; }

        /// <summary>
        /// アクセスキーと端末情報
        /// </summary>
        [DataMember]
        public ServiceSupportAccessKey access { get; set; }

        public ServiceSupportRequest()
        {
            auth = new ServiceSupportAuthentication();
            access = new ServiceSupportAccessKey();
        }
    }
}
