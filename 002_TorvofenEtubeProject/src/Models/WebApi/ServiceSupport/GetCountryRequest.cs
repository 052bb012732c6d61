/*
 * Request for the country and destination list. Its data object has no members, so it serializes
 * as an empty JSON object.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;


    /// <summary>
    /// 国-輸出先一覧取得要求
    /// </summary>
    [DataContract()]
    public class GetCountryRequest : ServiceSupportRequest {
        private Data dataField;
        
        public GetCountryRequest() {
            // Allocated here so a request built in code sends data as an empty object rather than
            // null.
            this.data = new Data();
        }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataMember()]
        public GetCountryRequest.Data data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataContract()]
        public class Data {
            // no Proeprty.
        }
    }
}
