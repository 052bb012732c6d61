namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチの判定条件の値（ST_CND_SET / ST_CND_GET の4ビット値）
    /// <para>値は SwitchConditionCommons の一覧と同じ。</para>
    /// </summary>
    public enum SwitchConditionValue : byte
    {
        /// <summary>Front Shift Up</summary>
        FrontShiftUp = 0,
        /// <summary>Front Shift Down</summary>
        FrontShiftDown = 1,
        /// <summary>Rear Shift Up</summary>
        RearShiftUp = 2,
        /// <summary>Rear Shift Down</summary>
        RearShiftDown = 3,
        /// <summary>Assist Up</summary>
        EBikeAssistUp = 6,
        /// <summary>Assist Down</summary>
        EBikeAssistDown = 7,
        /// <summary>Firmer</summary>
        EBikeAssistHi = 8,
        /// <summary>Softer</summary>
        EBikeAssistLo = 9,
        /// <summary>D-FLY Ch1</summary>
        DFlyCh1 = 10,
        /// <summary>D-FLY Ch2</summary>
        DFlyCh2 = 11,
        /// <summary>D-FLY Ch3</summary>
        DFlyCh3 = 12,
        /// <summary>D-FLY Ch4</summary>
        DFlyCh4 = 13,
        /// <summary>無効（ダミースイッチ）</summary>
        Invalid = 0x0F,
    }
}
