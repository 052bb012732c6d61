/*
 * Request for the screen authority check, sending a login user id and a check target inside a data
 * object. GetScreenAuthorityResponse carries the answer. The constructor allocates Data so callers
 * can set data.user_id and data.check_target straight away.
 */
namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport {
    using System.Runtime.Serialization;

    /// <summary>
    /// DataRegistrationの取得要求
    /// </summary>
    [DataContract()]
    public class GetScreenAuthorityRequest : ServiceSupportRequest {
        private Data dataField;

        public GetScreenAuthorityRequest() {
            // Without this, setting data.user_id on a newly built request would throw
            // NullReferenceException.
            this.data = new Data();
        }

        /// <summary>
        /// パラメータ
        /// </summary>
        [DataMember()]
        public GetScreenAuthorityRequest.Data data {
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
            /// The JSON keys are user_id and check_target. They are taken from the property names
            /// because DataMember sets no Name here.
            /// </summary>
            private string userId;
            private string checkTarget;

            /// <summary>
            /// ログインユーザ
            /// </summary>
            [DataMember()]
            public string user_id {
                get {
                    return this.userId;
                }
                set {
                    this.userId = value;
                }
            }

            /// <summary>
            /// チェック対象
            /// </summary>
            [DataMember()]
            public string check_target {
                get {
                    return this.checkTarget;
                }
                set {
                    this.checkTarget = value;
                }
            }
        }
    }
}
