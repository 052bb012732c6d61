using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 機能しきい値の判定。機能しきい値情報(FirmwareThreshold.json, {"FunctionBorder":"RD-xxx,RD-yyy"})は
    /// 更新確認でダウンロードされ、アプリケーションデータフォルダに置かれる。FunctionBorderに並ぶ機種は、
    /// 機能を追加するファームウェアへの更新に機能更新の同意が要る。
    /// </summary>
    public static class CheckFunctionThreshold
    {
        /// <summary>
        /// 機能更新の同意を表示するかどうか(null: まだ決まっていない)
        /// </summary>
        public static bool? UpdateAgreementOnDisplay { get; set; }

        /// <summary>
        /// 機能しきい値情報のパス
        /// </summary>
        public static string FilePath
        {
            get { return FirmwareThreshold.FilePath; }
        }

        /// <summary>
        /// 機能しきい値で判定する機種かどうか
        /// </summary>
        public static bool IsFunctionDecision(string modelNo)
        {
            return GetFunctionBorderModels().Contains(modelNo);
        }

        /// <summary>
        /// 機能しきい値で判定する機種かどうか
        /// </summary>
        public static bool IsFunctionDecision(UnitSpec spec)
        {
            return IsFunctionDecision(spec.ModelNo);
        }

        /// <summary>
        /// 壊れたユニットに最新のファームウェアを書き込むと機能しきい値を超える(同意が要る)かどうか
        /// </summary>
        public static bool IsFunctionThreshold(UnitSerialNo serialNo, string modelNo, int? seriesNo)
        {
            return IsFunctionDecision(modelNo);
        }

        /// <summary>
        /// 機能更新の同意を表示するかどうか
        /// </summary>
        public static bool IsUpdateAgreementOnDisplay()
        {
            return UpdateAgreementOnDisplay != false;
        }

        private static string[] GetFunctionBorderModels()
        {
            if (!File.Exists(FilePath))
            {
                return new string[0];
            }
            FirmwareThreshold threshold = FirmwareThreshold.Read(FilePath);
            if (threshold == null)
            {
                return new string[0];
            }
            return (threshold.functionborder ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }
    }
}
