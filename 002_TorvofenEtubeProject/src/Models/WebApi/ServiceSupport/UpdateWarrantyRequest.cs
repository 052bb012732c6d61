/*
 * Warranty update payload: the caller fills user_id, report_no, state, memo and lock_version into
 * the Data that the constructor creates empty.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdateWarrantyRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public UpdateWarrantyRequest()
        {
            data = new Data();
        }

        // リクエストパラメータ：保証データ
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }

            [DataMember]
            public string report_no { get; set; }

            [DataMember]
            public string warranty_state { get; set; }

            [DataMember]
            public string warranty_memo { get; set; }

            /// <summary>
            /// Sent as a string like the other fields; the value comes from the caller rather than
            /// being computed here.
            /// </summary>
            [DataMember]
            public string lock_version { get; set; }
        }
    }
}
