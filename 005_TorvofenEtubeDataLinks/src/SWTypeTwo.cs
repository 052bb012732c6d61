namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// アシスト用スイッチの判定条件の値
    /// <para>値は SwitchConditionCommons の一覧と同じ。</para>
    /// </summary>
    public enum SWTypeTwo : byte
    {
        /// <summary>Display</summary>
        DisplayChange = 5,
        /// <summary>Assist Up</summary>
        ASSIST_UP = 6,
        /// <summary>Assist Down</summary>
        ASSIST_DOWN = 7,
        /// <summary>無効（ダミースイッチ）</summary>
        Invalid = 0x0F,
    }
}
