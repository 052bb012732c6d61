namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチの操作（判定条件の値）
    /// <para>値は SwitchConditionCommons の一覧と同じ。</para>
    /// </summary>
    public enum SwitchOperation : byte
    {
        /// <summary>Rear Shift Up</summary>
        RearShiftUp = 2,
        /// <summary>Rear Shift Down</summary>
        RearShiftDown = 3,
        /// <summary>Display</summary>
        PedalX = 5,
    }
}
