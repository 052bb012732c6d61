namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 状態データ取得対象物に対応する値のタイプ
    /// </summary>
    public enum SwitchConditionValueType
    {
        /// <summary>変速機 - D-FLY状態</summary>
        D_FLY = 0,
        /// <summary>変速機 - ShiftPoint値</summary>
        GEAR_SHIFT = 1,
        /// <summary>サスペンション - ポジション設定値</summary>
        SUS_CHANGE = 2,
        /// <summary>スマートフォン - 表示状態</summary>
        DISPLAY = 3,
        /// <summary>サイクルコンピュータ - 速度センサ状況</summary>
        CYCLE_COMPUTER = 4,
        /// <summary>パワーアシスト - モード</summary>
        ASSIST = 5,
    }
}
