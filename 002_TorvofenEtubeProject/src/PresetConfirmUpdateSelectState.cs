namespace Torvofen.EtubeProject
{
    /// <summary>
    /// プリセットの更新確認での選択状態を表します
    /// </summary>
    public enum PresetConfirmUpdateSelectState : int
    {
        /// <summary>
        /// None is 0, so an unset value means no selection has been made yet.
        /// </summary>
        None,
        Yes,
        No
    }
}
