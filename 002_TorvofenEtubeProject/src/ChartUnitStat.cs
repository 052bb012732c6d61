namespace Torvofen.EtubeProject
{
    /// <summary>
    /// チャート上のユニットの接続状態を表します
    /// </summary>
    public enum ChartUnitStat : int
    {
        /// <summary>
        /// NotConnecting is 0, the default for an unset field. The others follow as 1 to 4.
        /// </summary>
        NotConnecting,
        Connecting,
        ConnectLeft,
        ConnectingRight,
        ConnectingBoth
    }
}
