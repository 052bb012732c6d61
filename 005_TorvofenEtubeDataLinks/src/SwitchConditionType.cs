/*
 * Names the kinds of target whose state data is read: four switches numbered 1 to 4, and four
 * shift conditions that take their numbers from Torvofen.EtubeData.Constants so the two stay
 * equal.
 */
namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 状態データ取得対象物のタイプ
    /// </summary>
    public enum SwitchConditionType
    {
        /// <summary>なし</summary>
        None = 0,
        /// <summary>SW</summary>
        SW_A = 1,
        SW_B = 2,
        SW_C = 3,
        SW_S = 4,

        /// <summary>
        /// 変速の判定条件値（Constants.SW_FD_* / SW_RD_* と同じ値）
        /// </summary>
        FCU = Torvofen.EtubeData.Constants.SW_FD_SHIFT_UP,
        FCD = Torvofen.EtubeData.Constants.SW_FD_SHIFT_DOWN,
        RCU = Torvofen.EtubeData.Constants.SW_RD_SHIFT_UP,
        RCD = Torvofen.EtubeData.Constants.SW_RD_SHIFT_DOWN,
    }
}
