/*
 * Holds data collected during one diagnosis run: connection results keyed by a long value, and a
 * flag recording whether a system connection was seen.
 */
using System.Collections.Generic;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    /// <summary>
    /// 各診断処理で収集した情報の作業領域を提供します。
    /// </summary>
    public class SingleDiagnosisInfo
    {
        /// <summary>
        /// 通信相手のチェンクロック間の接続の良否の判定値のディクショナリ
        /// </summary>
        public IDictionary<long, bool?> SprinterSwitchConnectionFlags { get; private set; }

        /// <summary>
        /// ボッシュシステムが接続されているか.
        /// </summary>
        public bool WasBoschSystemConnected { get; set; }

        public SingleDiagnosisInfo()
        {
            // Created here and settable only inside the class, so callers always find a
            // dictionary; null values can mark entries with no result.
            this.SprinterSwitchConnectionFlags = new Dictionary<long, bool?>();
        }
    }
}
