/*
 * Request asking the service to send a user ID; it carries only the email address, which the
 * caller sets in the Data that the constructor creates empty.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class SendUserIdRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public SendUserIdRequest()
        {
            data = new Data();
        }

        // リクエストパラメータ：会員情報
        [DataContract]
        public class Data
        {
            [DataMember]
            public string email { get; set; }
        }
    }
}
