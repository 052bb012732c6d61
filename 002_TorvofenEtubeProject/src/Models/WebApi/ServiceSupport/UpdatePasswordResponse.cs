/*
 * Password update result: the flags for a wrong current password, an unknown user and a mail
 * failure each compare result.code only, and on success the data entries can carry an access_key.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdatePasswordResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        public bool PasswordAuthenticationError
        {
            get
            {
                return result.code == ServiceSupportResult.Code.PasswordAuthenticationError;
            }
        }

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


        public UpdatePasswordResponse()
        {
        }

        [DataContract]
        public class Data
        {
            /// <summary>
            /// Returned in each data entry; nothing in this class stores it.
            /// </summary>
            [DataMember]
            public string access_key { get; set; }
        }
    }
}
