/*
 * Describes the password reset reply: an empty record type, since only the inherited result code
 * matters, and three flags that each compare that code with one failure constant.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class InitPasswordResponse : ServiceSupportResponse
    {
        [DataContract]
        public class Data
        {

        }

        [DataMember]
        public Data[] data { get; set; }

        /// <summary>
        /// Computed from result.code rather than serialized, so result must be set before any of
        /// these flags is read.
        /// </summary>
        public bool PasswordAuthenticationError
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.PasswordAuthenticationError;
            }
        }

        public bool DataNotExist
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.DataNotExist;
            }
        }

        public bool MailSendingError
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.MailSendingError;
            }
        }
    }
}
