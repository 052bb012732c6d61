namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットの各画面が共有する作業データ
    /// </summary>
    public static class WorkingData
    {
        /// <summary>
        /// ユニットから読み込んだ、またはファイルから開いた、編集前のプリセットデータ
        /// </summary>
        public static PresetData OriginalPresetData { get; set; }

        /// <summary>
        /// 保存・書き込みするプリセットデータ(コメントと編集した設定値を持つ)
        /// </summary>
        public static PresetData PresetData { get; set; }

        /// <summary>
        /// オフラインメニューから始めたか(プリセットファイルはオフライン入出力フォルダに置く)
        /// </summary>
        public static bool IsOffline { get; set; }
    }
}
