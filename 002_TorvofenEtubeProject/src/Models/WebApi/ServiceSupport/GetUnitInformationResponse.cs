/*
 * Response to the unit information request: the inherited result fields plus an array of unit
 * records. Each record is a set of strings for production data, hardware, bootloader and firmware
 * versions, attributes and bike details. It matches GetUnitInfoEtubeResponse except that its
 * version members are hardware_ver, bootloader_ver and firmware_ver. DataNotExist looks only at
 * the inherited result code and never at data, so a caller still has to check data for null and
 * length before indexing.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// UnitInformation取得の応答クラス
    /// </summary>
    [DataContract()]
    public class GetUnitInformationResponse : ServiceSupportResponse {

        /// <summary>
        /// Null when the JSON omits data, since the serializer only assigns members it reads.
        /// Nothing caps the array at one record.
        /// </summary>
        private GetUnitInformationResponse.Data[] dataField;

        /// <summary>
        /// 応答パラメータ
        /// </summary>
        [DataMember()]
        public GetUnitInformationResponse.Data[] data {
            // Hands out the array itself, so edits to its elements change this response.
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
            /// JSON keys come from the property names, for example production_serial_no, because no
            /// DataMember here sets Name. Renaming a property therefore changes the wire format.
            /// </summary>
            private string productionSerialNo;
            /// <summary>
            /// Date left as the server's string; parsing it and knowing its format are up to the
            /// caller.
            /// </summary>
            private string productionDatetime;
            private string productName;
            /// <summary>
            /// The three version members stay strings, so text comparison misorders them: "1.10.0"
            /// sorts before "1.9.0" ordinally. Compare the numeric parts one by one.
            /// </summary>
            private string hardwareVer;
            private string bootloaderVer;
            /// <summary>
            /// Named firmware_ver on the wire, unlike firmware_version in GetUnitInfoEtubeResponse.
            /// </summary>
            private string firmwareVer;
            /// <summary>
            /// Numbers kept as text, so a value like "0042" keeps its leading zeros.
            /// </summary>
            private string seriesNumber;
            private string unitNumber;
            /// <summary>
            /// Attribute and type codes are passed through untouched; no meaning is assigned to
            /// them here.
            /// </summary>
            private string modelInfo;
            private string swAttribute;
            private string unitAttribute;
            private string swType;
            /// <summary>
            /// Registration dates, like production_datetime, are unparsed strings.
            /// </summary>
            private string mfAddDate;
            /// <summary>
            /// Any bike detail missing from the JSON stays null rather than an empty string.
            /// </summary>
            private string bikeNumber;
            /// <summary>
            /// Names are stored verbatim, with the server's casing and spacing.
            /// </summary>
            private string bikeManufacturerName;
            private string bikeName;
            private string bikeModel;
            /// <summary>
            /// Distinct from mf_add_date, and also stored as raw text.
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
            /// ハードウェアチェックバージョン
            /// </summary>
            [DataMember()]
            public string hardware_ver {
                get {
                    return this.hardwareVer;
                }
                set {
                    this.hardwareVer = value;
                }
            }

            /// <summary>
            /// ブートローダバージョン
            /// </summary>
            [DataMember()]
            public string bootloader_ver {
                get {
                    return this.bootloaderVer;
                }
                set {
                    this.bootloaderVer = value;
                }
            }

            /// <summary>
            /// ファームウェアバージョン
            /// </summary>
            [DataMember()]
            public string firmware_ver {
                get {
                    return this.firmwareVer;
                }
                set {
                    this.firmwareVer = value;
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
