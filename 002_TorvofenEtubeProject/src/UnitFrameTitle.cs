namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ユニット枠のタイトルを表します
    /// </summary>
    public enum UnitFrameTitle : int
    {
        /// <summary>
        /// Values are implicit, so inserting a member anywhere but the end renumbers the later
        /// ones.
        /// </summary>
        EXTERNAL,
        BUILTIN,
        EIGHTSPEED,
        TENSPEED,
        ELEVENSPEED
    }
}
