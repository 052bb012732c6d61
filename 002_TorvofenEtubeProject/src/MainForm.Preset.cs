namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面のうち、プリセットを受け持つ部分。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// プリセットのしきい値ファイルが取得できなかったことを知らせる。
        /// </summary>
        public void PresetFileGetError()
        {
        }
    }
}
