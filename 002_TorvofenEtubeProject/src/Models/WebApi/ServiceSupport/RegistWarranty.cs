/*
 * Data contracts for a warranty registration call: the request sends one string payload, and the
 * response returns an array of entries, each pairing a report number with its add date.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class RegistWarrantyRequest : ServiceSupportRequest
    {
        /// <summary>
        /// Carried as a single string rather than a nested object, and left null until the caller
        /// sets it.
        /// </summary>
        [DataMember]
        public string data { get; set; }

        public RegistWarrantyRequest()
        {
        }
    }

    [DataContract]
    public class RegistWarrantyResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        public RegistWarrantyResponse()
        {
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string report_no { get; set; }

            [DataMember]
            public string add_date { get; set; }
        }
    }
}
