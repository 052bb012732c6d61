/*
 * Warranty update result whose data entries carry no members, so only the outcome in the base
 * response matters.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdateWarrantyResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        public UpdateWarrantyResponse()
        {
        }

        [DataContract]
        public class Data
        {
            public Data() { }
        }
    }
}
