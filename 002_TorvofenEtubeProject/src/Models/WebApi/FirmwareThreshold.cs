namespace Torvofen.EtubeProject.Models.WebApi {
    using System.Runtime.Serialization;

    /// <summary>
    /// 機能閾値情報クラス
    /// </summary>
    [DataContract()]
    public class FirmwareThreshold {

        /// <summary>
        /// IsRequired makes deserialization fail when FunctionBorder is missing from the message;
        /// the explicit Name keeps the capitalised wire name apart from the lowercase property.
        /// </summary>
        private string functionBorder;

        /// <summary>
        /// 機能閾値
        /// </summary>
        [DataMember(Name = "FunctionBorder", IsRequired = true)]
        public string functionborder {
            get {
                return this.functionBorder;
            }
            set {
                this.functionBorder = value;
            }
        }
    }
}
