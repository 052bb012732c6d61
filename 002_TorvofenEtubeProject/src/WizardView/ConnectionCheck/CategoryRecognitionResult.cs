using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// 結線チェックの対象カテゴリーと、その認識結果・診断結果
    /// </summary>
    public class CategoryRecognitionResult
    {
        public CategoryRecognitionResult()
        {
            TargetUnitDiagnosisResults = Enumerable.Empty<UnitDiagnosisResult>();
        }

        /// <summary>対象のユニットカテゴリー</summary>
        public UnitCategory TargetUnitCategory { get; set; }

        /// <summary>カテゴリー選択で選ばれたか</summary>
        public bool IsSelected { get; set; }

        /// <summary>接続されているはずのユニット数</summary>
        public int TargetCount { get; set; }

        /// <summary>認識できたユニット数</summary>
        public int RecognizedCount { get; set; }

        /// <summary>このカテゴリーのユニットの修復・診断結果</summary>
        public IEnumerable<UnitDiagnosisResult> TargetUnitDiagnosisResults { get; set; }

        /// <summary>どのユニットも修復に失敗せず、診断を正常に終えたか(スキップを含む)。修復も診断もできなかったユニットは正常ではない</summary>
        public bool IsAllNormal
        {
            get
            {
                return TargetUnitDiagnosisResults.All(r =>
                    r.FirmwareRestorationResult != FirmwareRestorationStatus.Fail && (r.DiagnosisResult == DiagnosisStatus.Normal || r.DiagnosisResult == DiagnosisStatus.Skip));
            }
        }

        /// <summary>診断をスキップしたユニットがあるか</summary>
        public bool IsDiagnosisSkip
        {
            get { return TargetUnitDiagnosisResults.Any(r => r.DiagnosisResult == DiagnosisStatus.Skip); }
        }
    }
}
