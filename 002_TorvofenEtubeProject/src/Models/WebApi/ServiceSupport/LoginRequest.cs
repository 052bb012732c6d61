/*
 * Carries the user id and password sent to log in; the constructor creates Data so callers can
 * assign both fields directly on the new request.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class LoginRequest : ServiceSupportRequest
    {
        public LoginRequest()
        {
            this.data = new Data();
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
            [DataMember]
            public string password { get; set; }
        }

        [DataMember]
        public Data data { get; set; }
    }
}
