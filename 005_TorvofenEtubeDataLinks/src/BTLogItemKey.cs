namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// バッテリーログ ログ用のKeyをまとめたクラス
    /// </summary>
    public static class BTLogItemKey
    {
        /// <summary>
        /// バッテリー充電回数
        /// </summary>
        public const string CycleCount = "CycleCount";

        /// <summary>
        /// 残容量[mAh]
        /// </summary>
        public const string RemainingCapacity = "RemainingCapacity";

        /// <summary>
        /// 満充電容量[mAh]
        /// </summary>
        public const string FullChargeCapacity = "FullChargeCapacity";
    }
}
