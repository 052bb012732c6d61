/*
 * Result of the send-user-ID call; DataNotExist and MailSendingError compare result.code with the
 * matching codes regardless of the result class.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class SendUserIdResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        public bool DataNotExist
        {
            get
            {
                return result.code == ServiceSupportResult.Code.DataNotExist;
            }
        }

        public bool MailSendingError
        {
            get
            {
                return result.code == ServiceSupportResult.Code.MailSendingError;
            }
        }

        public SendUserIdResponse()
        {
        }

        [DataContract]
        public class Data
        {
            /// <summary>
            /// Has no members, so entries in data carry nothing the client reads.
            /// </summary>
            public Data() { }
        }
    }
}
