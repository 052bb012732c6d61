/*
 * Response for the country list: the inherited response fields plus an array of entries. Each
 * entry holds an English country name and a display order, both read as strings through data
 * contract attributes.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;

    /// <summary>
    /// 国-輸出先一覧の応答クラス
    /// </summary>
    [DataContract()]
    public class GetCountryResponse : ServiceSupportResponse {

        /// <summary>
        /// Stays null when the JSON lacks a data member, so check it before reading Length.
        /// </summary>
        private GetCountryResponse.Data[] dataField;

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataMember()]
        public GetCountryResponse.Data[] data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataContract()]
        public class Data {

            private string countryName;
            /// <summary>
            /// Kept as text, so sorting by it directly puts "10" before "9". Parse it to a number
            /// for numeric order.
            /// </summary>
            private string displayOrder;

            /// <summary>
            /// Country名（英語）
            /// </summary>
            [DataMember()]
            public string country {
                get {
                    return this.countryName;
                }
                set {
                    this.countryName = value;
                }
            }

            /// <summary>
            /// 表示順
            /// </summary>
            [DataMember()]
            public string order {
                get {
                    return this.displayOrder;
                }
                set {
                    this.displayOrder = value;
                }
            }
        }
    }
}
