/*
 * Carries the user id and email for a password reset request; the constructor creates Data so both
 * fields can be set at once.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class InitPasswordRequest : ServiceSupportRequest
    {
        public InitPasswordRequest()
        {
            this.data = new Data();
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
            [DataMember]
            public string email { get; set; }
        }

        [DataMember]
        public Data data { get; set; }
    }
}
