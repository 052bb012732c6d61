/*
 * Response to the serial-number lookup: the inherited result plus an array of unit records. Each
 * record is a flat set of string fields for production, version, attribute and bike details.
 * DataNotExist is decided only from the inherited result code and never inspects data, so a caller
 * must still check data for null and length before indexing. Every field is a string, and nothing
 * here parses or validates it; converting dates, versions and numbers is left to callers.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// UnitInfoEtubeの応答クラス
    /// </summary>
    [DataContract()]
    public class GetUnitInfoEtubeResponse : ServiceSupportResponse {

        /// <summary>
        /// Stays null when the JSON has no data member, because the serializer assigns only the
        /// members it finds. Nothing limits the array to one record.
        /// </summary>
        private GetUnitInfoEtubeResponse.Data[] dataField;

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataMember()]
        public GetUnitInfoEtubeResponse.Data[] data {
            // Returns the array itself, so changes a caller makes to its elements show up in this
            // response.
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        /// <summary>
        /// データ未登録
        /// </summary>
        public bool DataNotExist { get { return (result.code.Equals(ServiceSupportResult.Code.DataNotExist)); } }

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataContract()]
        public class Data {

            /// <summary>
            /// Production order fields hold the server's text unchanged. Like every member of this
            /// class, production_serial_no is matched to its JSON key by property name, so renaming
            /// a property changes the wire format.
            /// </summary>
            private string productionSerialNo;
            /// <summary>
            /// Date held as an unparsed string in whatever format the server sends, so a malformed
            /// value only fails where a caller converts it.
            /// </summary>
            private string productionDatetime;
            private string productName;
            /// <summary>
            /// Version fields stay strings, so comparing them as text misorders them: "10.0.0"
            /// sorts before "9.0.0" ordinally. Split them and compare the numeric parts.
            /// </summary>
            private string eTubeProjectVersion;
            private string softwareVersion;
            /// <summary>
            /// firmware_version is the key here, while GetUnitInformationResponse names its
            /// counterpart firmware_ver, so code handling both must map each key separately.
            /// </summary>
            private string firmwareVersion;
            /// <summary>
            /// Kept as text so leading zeros survive: "007" stays "007", where an int would give 7.
            /// </summary>
            private string seriesNumber;
            private string unitNumber;
            /// <summary>
            /// The four attribute and type codes are opaque strings passed through as received;
            /// this class gives them no meaning.
            /// </summary>
            private string modelInfo;
            private string swAttribute;
            private string unitAttribute;
            private string swType;
            /// <summary>
            /// Registration date, unparsed like production_datetime.
            /// </summary>
            private string mfAddDate;
            /// <summary>
            /// Any bike field missing from the JSON stays null rather than an empty string, so
            /// check for both before display.
            /// </summary>
            private string bikeNumber;
            /// <summary>
            /// Name strings are stored verbatim, including whatever casing or spacing the server
            /// returns.
            /// </summary>
            private string bikeManufacturerName;
            private string bikeName;
            private string bikeModel;
            /// <summary>
            /// A separate registration date from mf_add_date, likewise kept as an unparsed string.
            /// </summary>
            private string oemAddDate;

            /// <summary>
            /// 製造指図番号
            /// </summary>
            [DataMember()]
            public string production_serial_no {
                get {
                    return this.productionSerialNo;
                }
                set {
                    this.productionSerialNo = value;
                }
            }

            /// <summary>
            /// 製造指図日
            /// </summary>
            [DataMember()]
            public string production_datetime {
                get {
                    return this.productionDatetime;
                }
                set {
                    this.productionDatetime = value;
                }
            }

            /// <summary>
            /// 品名
            /// </summary>
            [DataMember()]
            public string product_name {
                get {
                    return this.productName;
                }
                set {
                    this.productName = value;
                }
            }

            /// <summary>
            /// E-TUBE PROJECTバージョン
            /// </summary>
            [DataMember()]
            public string e_tube_project_version {
                get {
                    return this.eTubeProjectVersion;
                }
                set {
                    this.eTubeProjectVersion = value;
                }
            }

            /// <summary>
            /// ソフトウェアバージョン
            /// </summary>
            [DataMember()]
            public string software_version {
                get {
                    return this.softwareVersion;
                }
                set {
                    this.softwareVersion = value;
                }
            }

            /// <summary>
            /// ファームウェアバージョン
            /// </summary>
            [DataMember()]
            public string firmware_version {
                get {
                    return this.firmwareVersion;
                }
                set {
                    this.firmwareVersion = value;
                }
            }

            /// <summary>
            /// シリーズ番号
            /// </summary>
            [DataMember()]
            public string series_number {
                get {
                    return this.seriesNumber;
                }
                set {
                    this.seriesNumber = value;
                }
            }

            /// <summary>
            /// ユニット番号
            /// </summary>
            [DataMember()]
            public string unit_number {
                get {
                    return this.unitNumber;
                }
                set {
                    this.unitNumber = value;
                }
            }

            /// <summary>
            /// 機種属性
            /// </summary>
            [DataMember()]
            public string model_info {
                get {
                    return this.modelInfo;
                }
                set {
                    this.modelInfo = value;
                }
            }

            /// <summary>
            /// ソフトウェア属性
            /// </summary>
            [DataMember()]
            public string sw_attribute {
                get {
                    return this.swAttribute;
                }
                set {
                    this.swAttribute = value;
                }
            }

            /// <summary>
            /// ユニット属性
            /// </summary>
            [DataMember()]
            public string unit_attribute {
                get {
                    return this.unitAttribute;
                }
                set {
                    this.unitAttribute = value;
                }
            }

            /// <summary>
            /// ソフトウェアタイプ
            /// </summary>
            [DataMember()]
            public string sw_type {
                get {
                    return this.swType;
                }
                set {
                    this.swType = value;
                }
            }

            /// <summary>
            /// 製造登録日
            /// </summary>
            [DataMember()]
            public string mf_add_date {
                get {
                    return this.mfAddDate;
                }
                set {
                    this.mfAddDate = value;
                }
            }

            /// <summary>
            /// 自転車ブランドNo
            /// </summary>
            [DataMember()]
            public string bike_number {
                get {
                    return this.bikeNumber;
                }
                set {
                    this.bikeNumber = value;
                }
            }

            /// <summary>
            /// 自転車メーカー名
            /// </summary>
            [DataMember()]
            public string bike_manufacturer_name {
                get {
                    return this.bikeManufacturerName;
                }
                set {
                    this.bikeManufacturerName = value;
                }
            }

            /// <summary>
            /// 自転車固有名称
            /// </summary>
            [DataMember()]
            public string bike_name {
                get {
                    return this.bikeName;
                }
                set {
                    this.bikeName = value;
                }
            }

            /// <summary>
            /// 自転車型式
            /// </summary>
            [DataMember()]
            public string bike_model {
                get {
                    return this.bikeModel;
                }
                set {
                    this.bikeModel = value;
                }
            }

            /// <summary>
            /// 生産登録日
            /// </summary>
            [DataMember()]
            public string oem_add_date {
                get {
                    return this.oemAddDate;
                }
                set {
                    this.oemAddDate = value;
                }
            }
        }
    }
}
