using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Offline
{
    /// <summary>
    /// オフラインメニュー。プリセットメニューと同じ操作で、プリセットファイルをオフライン入出力フォルダ
    /// (マイドキュメントの Constants.OFFLINE_IN_OUT_FOLDERNAME)から開き、そこに保存する。
    /// プリセットの画面からはプリセットメニューとして戻れる。
    /// </summary>
    public class OfflineMenuPanel : PresetMenuPanel
    {
        public OfflineMenuPanel()
            : base(true)
        {
        }

        /// <summary>
        /// プリセットの画面が戻り先にするプリセットメニューのID
        /// </summary>
        public override string ContentID
        {
            get { return typeof(PresetMenuPanel).FullName; }
        }
    }
}
