/*
 * Response for the authority check: an array of entries, each with a data_registration code.
 * authSuccess and authFailed inspect only the first entry.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;

    /// <summary>
    /// DataRegistrationの取得の応答クラス
    /// </summary>
    [DataContract()]
    public class GetScreenAuthorityResponse : ServiceSupportResponse {

        private GetScreenAuthorityResponse.Data[] dataField;

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataMember()]
        public GetScreenAuthorityResponse.Data[] data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        /// <summary>
        /// 成功
        /// </summary>
        public bool authSuccess { get {
                // Example: [{"data_registration":"1"}] gives true and [] gives false, and any code
                // other than "1" gives false. data must not be null, since Length is read without
                // a check.
                return data.Length == 0 ? false : data[0].data_registration == "1" ? true : false;
        } }

        /// <summary>
        /// 失敗
        /// </summary>
        public bool authFailed { get {
                // True only for "2". With a code such as "0" or null both flags are false, and
                // they can never both be true.
                return data.Length == 0 ? false : data[0].data_registration == "2" ? true : false;
        } }

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataContract()]
        public class Data {

            private string dataRegistration;

            /// <summary>
            /// データ登録権限
            /// </summary>
            [DataMember()]
            public string data_registration {
                get {
                    return this.dataRegistration;
                }
                set {
                    this.dataRegistration = value;
                }
            }
        }
    }
}
