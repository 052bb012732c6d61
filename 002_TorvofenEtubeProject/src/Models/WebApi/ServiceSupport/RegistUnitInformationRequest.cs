/*
 * Payload for registering unit information; the constructor creates Data, whose user_id is taken
 * from the service-support login state at the time the request is built.
 */
using Torvofen.EtubeProject.ServiceSupport;
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class RegistUnitInformationRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public RegistUnitInformationRequest()
        {
            data = new Data();
        }

        // リクエストパラメータ：ユニット情報取得用
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }

            // EtubeProjectのログインユーザIDを使用する
            public Data()
            {
                // A later login or logout does not change a request that is already built.
                user_id = ServiceSupportUser.Current.IsLogin ? ServiceSupportUser.Current.UserId : null;
            }
        }
    }
}
