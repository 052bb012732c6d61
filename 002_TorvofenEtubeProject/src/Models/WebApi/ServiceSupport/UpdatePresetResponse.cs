/*
 * Preset response: each data entry holds a set of settings, all typed as string, from
 * tyre_circumference and installation_angle to assist_pattern, so any parsing into numbers or
 * options happens in the caller.
 */
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class UpdatePresetResponse : ServiceSupportResponse
    {
        // レスポンスデータ
        [DataMember]
        public Data[] data { get; set; }

        /// <summary>
        /// The constructor leaves data null; an absent or empty array means there are no entries to
        /// read.
        /// </summary>
        public UpdatePresetResponse()
        {
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string tyre_circumference { get; set; }

            [DataMember]
            public string installation_angle { get; set; }

            [DataMember]
            public string number_front_gear_teeth { get; set; }

            [DataMember]
            public string gear_shift { get; set; }

            [DataMember]
            public string rear_num { get; set; }

            [DataMember]
            public string light_connection { get; set; }

            [DataMember]
            public string auto_mode { get; set; }

            [DataMember]
            public string auto_setting { get; set; }

            [DataMember]
            public string start_mode { get; set; }

            [DataMember]
            public string walk_power { get; set; }

            [DataMember]
            public string assist_pattern { get; set; }
        }
    }
}
