/*
 * Data contract for a preset update request that sends a user ID and serial number inside a nested
 * data object.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdatePresetRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public UpdatePresetRequest()
        {
            // Created up front so callers can set data.user_id and data.serial_number directly
            // without a null check first.
            data = new Data();
        }

        // リクエストパラメータ：プリセットデータ取得用
        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }

            [DataMember]
            public string serial_number { get; set; }
        }
    }
}
