namespace Torvofen.EtubeProject
{
    /// <summary>
    /// チャートのグループコメントを表します
    /// </summary>
    public enum ChartGroupComment : int
    {
        /// <summary>
        /// Implicit values: ONEGROUP is 0 and SIXGROUP is 1.
        /// </summary>
        ONEGROUP,
        SIXGROUP
    }
}
