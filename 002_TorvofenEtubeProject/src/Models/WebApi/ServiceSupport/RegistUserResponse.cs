/*
 * Registration result whose three flags each test result.code alone against one server error code,
 * so result must be deserialized before they are read.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class RegistUserResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        public bool MailSendingError
        {
            get
            {
                return result.code == ServiceSupportResult.Code.MailSendingError;
            }
        }

        public bool UserIdDuplicationError
        {
            get
            {
                // Matches only the user ID duplication code, not the general key duplication code;
                // the mail address case has its own flag below.
                return result.code == ServiceSupportResult.Code.UserIdDuplicationError;
            }
        }

        public bool MailAddressDuplicationError
        {
            get
            {
                return result.code == ServiceSupportResult.Code.MailAddressDuplicationError;
            }
        }

        public RegistUserResponse()
        {
        }

        [DataContract]
        public class Data
        {
            public Data() { }
        }
    }
}
