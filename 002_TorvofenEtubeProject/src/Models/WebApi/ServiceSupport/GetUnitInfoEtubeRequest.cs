/*
 * Request that looks up a unit's record by serial number. data carries the single dcas_serial_no
 * string, sent under that JSON key, and GetUnitInfoEtubeResponse holds the reply.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;


    /// <summary>
    /// UnitInformation Etube取得要求
    /// </summary>
    [DataContract()]
    public class GetUnitInfoEtubeRequest : ServiceSupportRequest {
        private GetUnitInfoEtubeRequest.Data dataField;

        public GetUnitInfoEtubeRequest() {
            // Allocated so data.dcas_serial_no can be assigned right after construction without a
            // null check.
            data = new GetUnitInfoEtubeRequest.Data();
        }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataMember()]
        public GetUnitInfoEtubeRequest.Data data {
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
            /// Sent as given: nothing here trims or checks the format, so an empty or null value
            /// reaches the server unchanged.
            /// </summary>
            private string dcasSerialNo;

            /// <summary>
            /// シリアルナンバー
            /// </summary>
            [DataMember()]
            public string dcas_serial_no {
                get {
                    return this.dcasSerialNo;
                }
                set {
                    this.dcasSerialNo = value;
                }
            }
        }
    }
}
