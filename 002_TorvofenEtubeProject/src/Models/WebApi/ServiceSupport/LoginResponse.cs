/*
 * Describes the login reply: records with the user's id, type, status flags and an access key,
 * plus four flags that each test the inherited result code for one failure case.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class LoginResponse : ServiceSupportResponse
    {
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
            [DataMember]
            public string user_type { get; set; }
            /// <summary>
            /// These flags arrive as strings; nothing here parses them, so callers must interpret
            /// their values themselves.
            /// </summary>
            [DataMember]
            public string password_expired_flg { get; set; }
            [DataMember]
            public string temp_pass_auth_flg { get; set; }
            [DataMember]
            public string access_key { get; set; }
        }

        [DataMember]
        public Data[] data { get; set; }

        /// <summary>
        /// None of these flags is a DataMember, so each is derived on read from result.code and
        /// never written out when the response is serialized.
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

        public bool AccountLock
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.AccountLock;
            }
        }

        public bool TemporaryPasswordExpired
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.TemporaryPasswordExpired;
            }
        }
    }
}
