using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    /// <summary>
    /// 自動ログイン要求: the saved access key goes in "access", the user it was issued to in data.
    /// </summary>
    [DataContract]
    public class AutoLoginRequest : ServiceSupportRequest
    {
        [DataMember]
        public Data data { get; set; }

        public AutoLoginRequest()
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

    /// <summary>
    /// 自動ログインの応答: the result tells whether the saved access key is still valid.
    /// </summary>
    [DataContract]
    public class AutoLoginResponse : ServiceSupportResponse
    {
    }
}
