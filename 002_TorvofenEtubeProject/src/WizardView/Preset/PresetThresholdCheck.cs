using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットのしきい値。更新確認でダウンロードしたしきい値ファイル(FirmwareThreshold.json の
    /// "PresetBorder")から、チェック対象のユニットの下限値・強制更新確認値・機能しきい値を取り出す。
    /// </summary>
    public static class PresetThresholdCheck
    {
        /// <summary>
        /// しきい値の取得状態
        /// </summary>
        public enum Status
        {
            /// <summary>しきい値を取得した</summary>
            Success,
            /// <summary>しきい値ファイルが無い、または読めない</summary>
            FileDataGetError,
        }

        /// <summary>
        /// しきい値チェックの呼び出し元
        /// </summary>
        public enum CallName
        {
            Preset,
        }

        /// <summary>
        /// チェック対象のユニットの型番。Checkの前に設定する。
        /// </summary>
        public static List<string> checkUnitList = new List<string>();

        /// <summary>
        /// 型番ごとのしきい値(下限値、強制更新確認値、機能しきい値)
        /// </summary>
        private static readonly Dictionary<string, FirmwareVersion[]> thresholds = new Dictionary<string, FirmwareVersion[]>();

        /// <summary>
        /// しきい値ファイルが取得できなかったことを、このチェックで知らせたか
        /// </summary>
        public static bool IsFileGetErrorNotified { get; set; }

        /// <summary>
        /// しきい値とチェック対象を初期化する。
        /// </summary>
        public static void UpDateDataClear()
        {
            thresholds.Clear();
            checkUnitList = new List<string>();
            IsFileGetErrorNotified = false;
        }

        /// <summary>
        /// しきい値ファイルから、チェック対象のユニットのしきい値を読み込む。
        /// </summary>
        public static Status Check(string applicationVersion, CallName callName)
        {
            Log.ApplicationLog(string.Format("{0} threshold check (application {1}): {2}", callName, applicationVersion, string.Join(", ", checkUnitList)));
            FirmwareThreshold threshold = File.Exists(FirmwareThreshold.FilePath) ? FirmwareThreshold.Read(FirmwareThreshold.FilePath) : null;
            if (threshold == null || threshold.presetborder == null)
            {
                return Status.FileDataGetError;
            }
            foreach (var border in threshold.presetborder.Where(b => checkUnitList.Contains(b.ModelNo)))
            {
                thresholds[border.ModelNo] = new[]
                {
                    FirmwareVersion.From(border.Lower) ?? FirmwareVersion.Minimum,
                    FirmwareVersion.From(border.Confirm) ?? FirmwareVersion.Minimum,
                    FirmwareVersion.From(border.Function ?? string.Empty) ?? FirmwareVersion.Minimum,
                };
            }
            return Status.Success;
        }

        /// <summary>
        /// ユニットのしきい値を返す。しきい値が無ければValueはnull。
        /// </summary>
        public static KeyValuePair<string, FirmwareVersion[]> GetCheckThreshold(string unitName)
        {
            FirmwareVersion[] values;
            thresholds.TryGetValue(unitName, out values);
            return new KeyValuePair<string, FirmwareVersion[]>(unitName, values);
        }

        /// <summary>
        /// しきい値でバージョンをチェックできるか。機能しきい値の機種は機能しきい値も要る。
        /// </summary>
        public static bool GetCheckValue(KeyValuePair<string, FirmwareVersion[]> unitConfigurations, bool isFunctionDecision)
        {
            return unitConfigurations.Value != null
                && (!isFunctionDecision || FirmwareVersion.Minimum.ToInteger() < unitConfigurations.Value[2].ToInteger());
        }
    }
}
