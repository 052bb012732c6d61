/*
 * Password change payload: the caller fills user_id, the current password and the new password
 * into Data, which the constructor creates with all three null.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdatePasswordRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public UpdatePasswordRequest()
        {
            data = new Data();
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }

            [DataMember]
            public string current_password { get; set; }

            [DataMember]
            public string password { get; set; }
        }
    }
}
