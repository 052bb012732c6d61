namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// dbRDLogテーブルのItemPosition列で使用する定数クラス
    /// </summary>
    public static class RDLogItemKey
    {
        /// <summary>
        /// シフトスピードスイッチ
        /// </summary>
        public const string ShiftSpeedSw = "ShiftSpeedSw";

        /// <summary>
        /// シフトスピードスイッチ
        /// </summary>
        public const string ShiftSpeedSw2 = "ShiftSpeedSw2";

        /// <summary>
        /// シフトスピード
        /// </summary>
        public const string ShiftSpeed = "ShiftSpeed";

        /// <summary>
        /// シンクロクランク数
        /// </summary>
        public const string SynchroCs = "SynchroCs";

        /// <summary>
        /// アジャストレバー位置
        /// </summary>
        public const string AdjustLevel = "AdjustLevel";

        /// <summary>
        /// 同調ギヤ位置
        /// </summary>
        public const string SynchroGearPosFd1Okrd = "SynchroGearPosFd1Okrd";

        /// <summary>
        /// 同調ギヤ位置（補正後）
        /// </summary>
        public const string SynchroGearPosFd1Sub = "SynchroGearPosFd1Sub";

        /// <summary>
        /// 同調ギヤ位置
        /// </summary>
        public const string SynchroGearPosFd2Okrd = "SynchroGearPosFd2Okrd";

        /// <summary>
        /// 同調ギヤ位置（補正後）
        /// </summary>
        public const string SynchroGearPosFd2Sub = "SynchroGearPosFd2Sub";
    }
}
