/*
 * Data contracts for the user information reply. userInfo pairs a userInfo_Result, which holds a
 * string result code and a message array, with a list of userInfo_Data contact records. It does
 * not derive from ServiceSupportResponse, so its status is read from result.result. The JSON takes
 * the shape {"result":{"result":...,"message":[...]},"data":[{...}]}, with keys taken from the
 * property names.
 */
namespace Torvofen.EtubeProject.Models.WebApi {
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    /// <summary>
    /// ユーザー情報クラス
    /// </summary>
    [DataContract()]
    public class userInfo {
        private userInfo_Result resultField;
        /// <summary>
        /// A List rather than an array, so callers can add or remove records. It stays null when
        /// the JSON has no data member.
        /// </summary>
        private List<userInfo_Data> dataField;

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember()]
        public userInfo_Result result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        [DataMember()]
        public List<userInfo_Data> data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    /// <summary>
    /// 処理結果クラス
    /// </summary>
    [DataContract()]
    public class userInfo_Result {
        /// <summary>
        /// The code is kept and compared as a string; nothing here maps it to an enum or a number.
        /// </summary>
        private string resultCode;
        /// <summary>
        /// May be null when the server sends no message member, or may hold several lines, so
        /// callers joining the messages must handle both cases.
        /// </summary>
        private string[] messages;

        /// <summary>
        /// 処理コード
        /// </summary>
        [DataMember()]
        public string result {
            get {
                return this.resultCode;
            }
            set {
                this.resultCode = value;
            }
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        [DataMember()]
        public string[] message {
            get {
                return this.messages;
            }
            set {
                this.messages = value;
            }
        }
    }


    /// <summary>
    /// ユーザー情報クラス
    /// </summary>
    [DataContract()]
    public class userInfo_Data {
        /// <summary>
        /// All contact fields are strings passed through unchanged; none is validated for format.
        /// </summary>
        private string emailAddress;
        private string company;
        /// <summary>
        /// A string, so postal codes keep their leading zeros and hyphens exactly as sent.
        /// </summary>
        private string zip;
        private string addressLine1;
        private string addressLine2;
        private string contact;
        /// <summary>
        /// Kept as text so a leading + or 0 and any separators survive.
        /// </summary>
        private string phoneNumber;

        /// <summary>
        /// メールアドレス
        /// </summary>
        [DataMember()]
        public string email {
            get {
                return this.emailAddress;
            }
            set {
                this.emailAddress = value;
            }
        }

        /// <summary>
        /// 会社名
        /// </summary>
        [DataMember()]
        public string companyName {
            get {
                return this.company;
            }
            set {
                this.company = value;
            }
        }

        /// <summary>
        /// 郵便番号
        /// </summary>
        [DataMember()]
        public string zipCode {
            get {
                return this.zip;
            }
            set {
                this.zip = value;
            }
        }

        /// <summary>
        /// 住所1
        /// </summary>
        [DataMember()]
        public string address1 {
            get {
                return this.addressLine1;
            }
            set {
                this.addressLine1 = value;
            }
        }

        /// <summary>
        /// 住所2
        /// </summary>
        [DataMember()]
        public string address2 {
            get {
                return this.addressLine2;
            }
            set {
                this.addressLine2 = value;
            }
        }

        /// <summary>
        /// 担当者名
        /// </summary>
        [DataMember()]
        public string contactPerson {
            get {
                return this.contact;
            }
            set {
                this.contact = value;
            }
        }

        /// <summary>
        /// 電話番号
        /// </summary>
        [DataMember()]
        public string phone {
            get {
                return this.phoneNumber;
            }
            set {
                this.phoneNumber = value;
            }
        }
    }
}
