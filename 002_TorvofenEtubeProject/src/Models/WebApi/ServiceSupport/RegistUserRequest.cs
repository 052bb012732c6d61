/*
 * Member-registration payload whose Data fields are all strings filled in by the caller; unlike
 * the error-log request, nothing here is set automatically.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class RegistUserRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public RegistUserRequest()
        {
            // Data starts with every field null, so callers set each value before sending.
            data = new Data();
        }

        // リクエストパラメータ：会員情報
        [DataContract]
        public class Data
        {
            /// <summary>
            /// Unlike the other requests, user_id is supplied by the caller here rather than read
            /// from the login state.
            /// </summary>
            [DataMember]
            public string user_id { get; set; }

            [DataMember]
            public string user_type { get; set; }

            [DataMember]
            public string mail_address { get; set; }

            [DataMember]
            public string country { get; set; }

            [DataMember]
            public string company_name { get; set; }

            [DataMember]
            public string zip_code { get; set; }

            [DataMember]
            public string address1 { get; set; }

            [DataMember]
            public string address2 { get; set; }

            [DataMember]
            public string contact_person { get; set; }

            [DataMember]
            public string telefon { get; set; }
        }
    }
}
