namespace Torvofen.EtubeProject.Models.WebApi {
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using Torvofen.EtubeCommons;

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

        /// <summary>
        /// 更新確認でダウンロードした機能閾値ファイル（{"FunctionBorder":...}）のパス
        /// </summary>
        public static string FilePath {
            get {
                return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, "FirmwareThreshold.json");
            }
        }

        /// <summary>
        /// 機能閾値ファイルを読み込みます。FunctionBorder が無いなど読めない内容のときは null を返します。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <returns>機能閾値情報</returns>
        public static FirmwareThreshold Read(string path) {
            try {
                using (var stream = File.OpenRead(path)) {
                    return (FirmwareThreshold)new DataContractJsonSerializer(typeof(FirmwareThreshold)).ReadObject(stream);
                }
            }
            catch (SerializationException) {
                return null;
            }
        }
    }
}
