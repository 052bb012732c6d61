namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 点検結果
    /// </summary>
    public enum UnitInspectionResult
    {
        /// <summary>未</summary>
        None = 0,
        /// <summary>正常</summary>
        Success,
        /// <summary>通信エラー</summary>
        Error,
        /// <summary>BootVersion低</summary>
        BootloaderVersionTooLower,
    }
}
