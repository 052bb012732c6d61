namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ユニット表示の結果を表します
    /// </summary>
    public enum UnitViewResult : int
    {
        /// <summary>
        /// NOTFOUND is 0 and is therefore the default value.
        /// </summary>
        NOTFOUND,
        OVERS,
        UNKNOWN
    }
}
