/*
 * Builds the payload for registering an error log: constructing the request also creates its Data,
 * which captures the current login user's ID at that moment.
 */
using Torvofen.EtubeProject.ServiceSupport;
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class RegistErrorLogRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public RegistErrorLogRequest()
        {
            data = new Data();
        }

        // リクエストパラメータ：エラー情報
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }

            // EtubeProjectのログインユーザIDを使用する
            public Data()
            {
                // Null when nobody is logged in, so the request then carries no user ID.
                user_id = ServiceSupportUser.Current.IsLogin ? ServiceSupportUser.Current.UserId : null;
            }
        }
    }
}
