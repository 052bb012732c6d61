/*
 * Describes the reply to a user lookup: an array of user records with contact and customer fields,
 * plus a flag read from the inherited result code that tells whether the lookup found no data.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class GetUserResponse : ServiceSupportResponse
    {
        [DataContract]
        public class Data
        {
            [DataMember]
            public string email { get; set; }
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
            [DataMember]
            public string customer_no { get; set; }
        }

        /// <summary>
        /// Has no initializer, so it stays null until assigned or deserialized; callers should
        /// check for null and zero length before reading a record.
        /// </summary>
        [DataMember]
        public Data[] data { get; set; }

        /// <summary>
        /// Not a DataMember, so it is computed on each read and never serialized; result must be
        /// set, or reading this throws.
        /// </summary>
        public bool DataNotExist
        {
            get
            {
                return this.result.code == ServiceSupportResult.Code.DataNotExist;
            }
        }
    }
}
