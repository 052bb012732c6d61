/*
 * Request and response for updating an expiry date: the request sends only user_id, which the
 * caller sets because Data starts with it null, and the response data entries have no members.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdateExpiredDateRequst : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public UpdateExpiredDateRequst()
        {
            data = new Data();
        }

        // リクエストパラメータ：ログインユーザID
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
        }
    }

    [DataContract]
    public class UpdateExpiredDateResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        /// <summary>
        /// The outcome is read only through the base response.
        /// </summary>
        public UpdateExpiredDateResponse()
        {
        }

        [DataContract]
        public class Data
        {
            public Data() { }
        }
    }
}
