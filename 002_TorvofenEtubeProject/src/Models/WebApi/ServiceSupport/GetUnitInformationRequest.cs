/*
 * Request for a unit's information by serial number, sent under the JSON key serial_number inside
 * data; GetUnitInformationResponse is the matching reply. It differs from GetUnitInfoEtubeRequest
 * only in that key name.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;


    /// <summary>
    /// UnitInformationの取得要求
    /// </summary>
    [DataContract()]
    public class GetUnitInformationRequest : ServiceSupportRequest {
        private Data dataField;

        public GetUnitInformationRequest() {
            // Allocated here so callers can set data.serial_number at once without a null check.
            data = new Data();
        }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataMember()]
        public GetUnitInformationRequest.Data data {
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

            /// <summary>
            /// Passed through without trimming or format checks, so an empty value reaches the
            /// server as is.
            /// </summary>
            private string serialNumber;

            /// <summary>
            /// シリアルナンバー
            /// </summary>
            [DataMember()]
            public string serial_number {
                get {
                    return this.serialNumber;
                }
                set {
                    this.serialNumber = value;
                }
            }
        }
    }
}
