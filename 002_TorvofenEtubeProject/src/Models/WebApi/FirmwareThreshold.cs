/*
 * Describes the threshold JSON file kept in the application data directory and loads it with
 * DataContractJsonSerializer. Read opens the file at the given path and deserializes it into this
 * type, together with the optional per-model PresetBorderItem entries. It turns a
 * SerializationException into null. FilePath builds the fixed location of that file. Because
 * FunctionBorder is marked required, the serializer rejects a document that lacks it, and Read
 * then returns null instead of an object with an empty threshold.
 */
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
        /// Backing store for functionborder. The DataMember Name maps it to the JSON key
        /// FunctionBorder, even though the case differs from the property name.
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
        /// プリセットのしきい値（機種ごと。無いときは null）
        /// </summary>
        [DataMember(Name = "PresetBorder", IsRequired = false)]
        public PresetBorderItem[] presetborder { get; set; }

        /// <summary>
        /// 機種ごとのプリセットのしきい値（ファームウェアバージョン "4.1.0" の形）
        /// </summary>
        [DataContract()]
        public class PresetBorderItem {
            /// <summary>型番</summary>
            [DataMember(Name = "ModelNo", IsRequired = true)]
            public string ModelNo { get; set; }

            /// <summary>プリセットできる下限のバージョン</summary>
            [DataMember(Name = "Lower", IsRequired = true)]
            public string Lower { get; set; }

            /// <summary>これより前ならファームウェア更新を確認するバージョン</summary>
            [DataMember(Name = "Confirm", IsRequired = true)]
            public string Confirm { get; set; }

            /// <summary>機能しきい値のバージョン（機能しきい値の機種だけ）</summary>
            [DataMember(Name = "Function", IsRequired = false)]
            public string Function { get; set; }
        }

        /// <summary>
        /// 更新確認でダウンロードした機能閾値ファイル（{"FunctionBorder":...}）のパス
        /// </summary>
        public static string FilePath {
            get {
                // Evaluated on every get rather than cached, joining the data directory with a
                // fixed file name.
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
                // Errors from opening the file, such as a missing file or denied access, are not
                // SerializationException, so they reach the caller. The using block closes the
                // stream even when ReadObject throws.
                using (var stream = File.OpenRead(path)) {
                    // A member marked IsRequired = false that is absent from the JSON stays null.
                    // For example, a file holding only FunctionBorder gives presetborder == null.
                    return (FirmwareThreshold)new DataContractJsonSerializer(typeof(FirmwareThreshold)).ReadObject(stream);
                }
            }
            catch (SerializationException) {
                return null;
            }
        }
    }
}
