using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    /// <summary>
    /// 保証会社情報の取得要求
    /// </summary>
    [DataContract]
    public class GetUserRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public GetUserRequest()
        {
            data = new Data();
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
        }
    }
}
