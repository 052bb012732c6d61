using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面のうち、プリセットを受け持つ部分。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// プリセットのしきい値ファイルが取得できなかったことを知らせる。
        /// ひとつのしきい値チェックで知らせるのは一度だけ。
        /// </summary>
        public void PresetFileGetError()
        {
            if (PresetThresholdCheck.IsFileGetErrorNotified)
            {
                return;
            }
            PresetThresholdCheck.IsFileGetErrorNotified = true;
            MessageDialog.ShowWarning(TextTableManager.GetText(typeof(MainForm).FullName, "MsgPresetFileGetError"));
        }
    }
}
