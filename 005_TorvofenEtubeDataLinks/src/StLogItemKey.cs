namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// dbSTLogテーブルのItemPosition列で使用する定数クラス
    /// </summary>
    public static class StLogItemKey
    {
        /// <summary>
        /// スイッチX
        /// </summary>
        public const string SwitchX = "SwitchX";

        /// <summary>
        /// スイッチY
        /// </summary>
        public const string SwitchY = "SwitchY";

        /// <summary>
        /// スイッチA
        /// </summary>
        public const string SwitchA = "SwitchA";

        /// <summary>
        /// スイッチSC
        /// </summary>
        public const string SwitchSc = "SwitchSc";

        /// <summary>
        /// スイッチSP
        /// </summary>
        public const string SwitchSp = "SwitchSp";
    }
}
