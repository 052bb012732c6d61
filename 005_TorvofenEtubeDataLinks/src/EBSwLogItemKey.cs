namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// E-BIKE用スイッチのログ項目（ItemPosition列）で使用する定数クラス
    /// </summary>
    public static class EBSwLogItemKey
    {
        /// <summary>
        /// スイッチタイプ
        /// </summary>
        public const string SwitchType = "SwitchType";

        /// <summary>
        /// スイッチX
        /// </summary>
        public const string SwitchX = "SwitchX";

        /// <summary>
        /// スイッチY
        /// </summary>
        public const string SwitchY = "SwitchY";
    }
}
