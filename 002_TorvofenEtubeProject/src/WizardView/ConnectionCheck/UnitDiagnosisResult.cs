namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    /// <summary>
    /// ユニット1台のファームウェア修復と診断の結果
    /// </summary>
    public class UnitDiagnosisResult
    {
        /// <summary>対象のユニット(ファームウェア修復の対象)</summary>
        public object TargetUnit { get; set; }

        /// <summary>ファームウェア修復の結果</summary>
        public FirmwareRestorationStatus FirmwareRestorationResult { get; set; }

        /// <summary>診断の結果</summary>
        public DiagnosisStatus DiagnosisResult { get; set; }
    }
}
